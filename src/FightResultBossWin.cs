/*
 * Shows a boss victory. Go reveals the score and counts coins and experience up from zero, using
 * the enemy config held in Global. The treasure appears 1.5 seconds later, and OnFinishAnimation
 * runs 2 seconds after that. Clicking the treasure reveals one card per entry in heros and re-lays
 * out their grid, and the exit button appears 2.5 seconds later. Exiting hides the button and
 * leaves the fight scene through GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FightResultBossWin : MonoBehaviour
{
    public UILabel Money;
    public UILabel Exp;
    public GameObject Score;
    //卡片
    public GameObject[] Mycards;
    //卡片的容器
    public GameObject Cardgrid;
    //宝箱
    public GameObject Treasure;
    //出发按钮
    public GameObject ExitButton;


    public System.Action OnFinishAnimation;

    public GameManager GameManager;
    public DropBigCardsManager DropBigCardsManager;

    public List<HeroConfig> heros = new List<HeroConfig>();

    /// <summary>
    /// Card i goes into Mycards[i], so Mycards needs at least as many entries as heros. An empty
    /// list shows nothing and skips the re-layout.
    /// </summary>
    private void ShowCards(List<HeroConfig> dropHeroConfigs)
    {
        if (dropHeroConfigs.Count != 0)
        {
            for (int i = 0; i < dropHeroConfigs.Count; i++)
            {
                Mycards[i].SetActive(true);
                Mycards[i].GetComponent<CardMsLoad>().Setup(dropHeroConfigs[i], true);
            }
            if (Cardgrid != null)
                Cardgrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }


    private IEnumerator AnimationGo()
    {
        int coins = Global.enimyCreateConfig.Enemy.Coin;
        int exp = Global.enimyCreateConfig.Enemy.Exp;
        //出分数，表现金币和经验数字变化
        TweenScore(coins, exp);
        //表现宝箱飞上来
        yield return new WaitForSeconds(1.5f);
        this.ShowTreasure();
        yield return new WaitForSeconds(2f);
        //表现按钮
        if (OnFinishAnimation != null)
        {
            OnFinishAnimation();
        }
    }

    private void TweenScore(int coins, int exp)
    {
        Money.gameObject.SetActive(true);
        Exp.gameObject.SetActive(true);
        // Each label shows the truncated integer of its tween: coins finish after 1 second and
        // experience after 1.5.
        LeanTween.value(gameObject, TweenMoney, 0f, coins, 1f);
        LeanTween.value(gameObject, TweenExp, 0f, exp, 1.5f);
    }

    private void TweenMoney(float val)
    {
        int i = (int)val;
        Money.text = i.ToString();
    }

    private void TweenExp(float val)
    {
        int i = (int)val;
        Exp.text = i.ToString();
    }

    private void PlayAni_Score()
    {
        Score.SetActive(true);
    }

    private void ShowTreasure()
    {
        this.Treasure.SetActive(true);
    }


    private void ShowExitButton()
    {
        this.ExitButton.SetActive(true);
    }

    public void Go()
    {
        //表现分数
        this.PlayAni_Score();
        //表现奖励数字和宝箱上来
        StartCoroutine(AnimationGo());
    }
    /// <summary>
    ///宝箱的点击事件 表现卡片
    /// </summary> 
    public void TreasureOnClick()
    {
        // Each click re-activates the same cards and schedules another exit-button reveal.
        this.ShowCards(heros);
        Invoke("ShowExitButton", 2.5f);
    }

    public void ExitScene()
    {
        this.ExitButton.SetActive(false);
        this.GameManager.ExitFightScence();
    }
}
