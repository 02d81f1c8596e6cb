using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result panel of a won stage: the score with the stage's coins and experience counting up,
/// the stars (DataSource.Win_star), the dropped cards, then OnFinishAnimation for the listeners
/// (FightResultAnim). heros holds the cards won.
/// </summary>
public class FightResultNormalWin : MonoBehaviour {
    public UILabel Money;
    public UILabel Exp;
    public GameObject Score;
    public GameObject PingJia;
    public GameObject Npc_zuoci_Icon;
    public DropCardsManager DropCardsManager;

    public System.Action OnFinishAnimation;

    public List<HeroConfig> heros = new List<HeroConfig>();

    /// <summary>
    /// Plays the panel for the given reward; the cards won are those of DataSource.DropFightCards.
    /// </summary>
    public void Go(int coins, int exp, int stars) {
        gameObject.SetActive(true);
        heros.Clear();
        foreach (DataSource.DropFightCard card in DataSource.DropFightCards) {
            if (card.IsCard) {
                heros.Add(card.MyHeroConfig);
            }
        }
        StartCoroutine(AnimationGo(coins, exp, stars));
    }

    /// <summary>Score at once, NPC at 0.5 s, count-up and stars at 1 s, cards at 2.5 s, finish at 3.5 s.</summary>
    private IEnumerator AnimationGo(int coins, int exp, int stars) {
        if (Score != null) Score.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (Npc_zuoci_Icon != null) Npc_zuoci_Icon.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TweenScore(coins, exp);
        PlayAni_PingJia(stars);
        yield return new WaitForSeconds(1.5f);
        if (DropCardsManager != null && DataSource.DropFightCards.Count > 0) {
            DropCardsManager.gameObject.SetActive(true);
            DropCardsManager.SetCardsInfo();
            DropCardsManager.Go();
        }
        yield return new WaitForSeconds(1f);
        if (OnFinishAnimation != null) {
            OnFinishAnimation();
        }
    }

    private void TweenScore(int coins, int exp) {
        if (Money != null) {
            Money.gameObject.SetActive(true);
            LeanTween.value(gameObject, TweenMoney, 0f, coins, 1f);
        }
        if (Exp != null) {
            Exp.gameObject.SetActive(true);
            LeanTween.value(gameObject, TweenExp, 0f, exp, 1.5f);
        }
    }

    private void TweenMoney(float val) {
        Money.text = ((int)val).ToString();
    }

    private void TweenExp(float val) {
        Exp.text = ((int)val).ToString();
    }

    private void PlayAni_PingJia(int stars) {
        if (PingJia == null || stars < 1 || stars > 3) {
            return;
        }
        PingJia.SetActive(true);
        SkeletonAnimation ani = PingJia.GetComponent<SkeletonAnimation>();
        if (ani != null) {
            ani.AnimationName = stars + "S";
        }
    }
}
