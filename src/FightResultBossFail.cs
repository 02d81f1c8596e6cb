/*
 * Runs the boss-fight result screen. Go sets the leader's card image and reads each dropped hero's
 * current quality. It paints those cards into the drop slots, adds them to the player's bag, sends
 * UPDATE_BAG and starts a timed sequence. The sequence shows the score, then the NPC icon, then
 * counts coins and experience up from zero, plus friendship if an aid hero took part. It then
 * calls the card-drop step and invokes OnFinishAnimation about 4.5 seconds after Go. heros must be
 * filled before Go.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System.Collections;

public class FightResultBossFail : MonoBehaviour
{
    public GameObject Hero;
    public UILabel Money;
    public UILabel Exp;
    public UILabel Friendship;
    public GameObject FriendSprite;
    public GameObject FightResultUi;
    public DropCardsManager DropCardsManager;
    public AnimationCurve HeroCurve;
    public GameObject FaZhen;
    public GameObject Score;
    public ShengJI ShengJi;
    public GameObject LevelTip;
    public GameObject PingJia;
    public GameObject EscFightResultbtn;
    public GameObject Npc_zuoci_Icon;
    public GameObject PauseButton;

    public System.Action OnFinishAnimation;

    public List<HeroConfig> heros = new List<HeroConfig>();
    /// <summary>
    /// This holds one quality per entry of heros, in the same order, and is rebuilt by SetHeroInt.
    /// </summary>
    private List<int> heroQus = new List<int>();

    void Start()
    {
    }


    /// <summary>
    /// Each quality comes from the hero's level data at its current quality index. A fresh list
    /// replaces heroQus, so index i always pairs with heros[i].
    /// </summary>
    private void SetHeroInt(List<HeroConfig> heroQuList)
    {
        List<int> tempHeroQus = new List<int>();
        foreach (var info in heroQuList)
        {            
            tempHeroQus.Add(info.lvData[info.CurrQualityIndex].Quality);
        }
        heroQus = tempHeroQus;
    }

    private void BossGetCard(List<HeroConfig> heroscardList)
    {
        // The config objects themselves are appended to the bag, then UPDATE_BAG is sent through
        // the PureMVC facade.
        UIDataManager.Instance.role.Bag.AddRange(heroscardList);
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    private void SetHeroIcon(RoleData leaderhero)
    {
        if (leaderhero == null)
        {
            Debug.LogError("fd");
        }
        string mId = leaderhero.HeroId;
        int quality = leaderhero.Quality;

        string picName = "C" + mId + DataSource.GetImageInfo(quality);
        TextureManager.Instance.card.SetTexture(picName, Hero.GetComponent<UITexture>());
    }

    /// <summary>
    /// Drop i is painted into slot i of DropCardsManager.Cards, so the slot list needs at least as
    /// many entries as drops. A Country of 0 is rewritten to 4 on the config object itself, before
    /// Go adds these same objects to the bag.
    /// </summary>
    private void SetDropHeros(List<HeroConfig> dropHeroConfigs, List<int> heroInts)
    {
        if (dropHeroConfigs.Count != 0)
        {
            for (int i = 0; i < dropHeroConfigs.Count; i++)
            {
                string picName = "C" + dropHeroConfigs[i].CardId + DataSource.GetImageInfo(heroInts[i]);
                Debug.Log(picName);
                // This renames the GameObject on every pass, so it ends up named after the last
                // drop's image.
                this.name = picName;
                DropCardItem dci = DropCardsManager.Cards[i].GetComponent<DropCardItem>();
                TextureManager.Instance.card.SetTexture(picName, dci.HeroIcon);
                if (dropHeroConfigs[i].Country == 0)
                {
                    dropHeroConfigs[i].Country = 4;
                }
            }
        }
    }


    private IEnumerator AnimationGo(int count)
    {
        yield return new WaitForSeconds(0.5f);
        this.PlayAni_Score();

        yield return new WaitForSeconds(0.5f);
        this.NpcGo();

        yield return new WaitForSeconds(1f);
        // Rewards are read from the current enemy formation, so DataSource.CurrentEnemyZhen must
        // be set when this step runs.
        int coins = DataSource.CurrentEnemyZhen.Coin;
        int exp = DataSource.CurrentEnemyZhen.Exp;   
        TweenScore(coins, exp);

        yield return new WaitForSeconds(1.5f);
        PlayAni_CardDrop(count);

        yield return new WaitForSeconds(1f);

        if (OnFinishAnimation != null)
        {
            OnFinishAnimation();
        }

    }

    private void PlayAni_CardDrop(int count)
    {
    }

    private void TweenScore(int coins, int exp)
    {
        Money.gameObject.SetActive(true);
        Exp.gameObject.SetActive(true);

        // The aid flag is consumed here, so a later call does not show friendship again.
        // Friendship counts from 0 to 10 over 1.5 seconds.
        if (DataSource.HasAidHero)
        {
            DataSource.HasAidHero = false;
            FriendSprite.gameObject.SetActive(true);
            Friendship.gameObject.SetActive(true);
            LeanTween.value(gameObject, TweenFriend, 0f, 10f, 1.5f);
        }

        // Coins count over 1 second and experience over 1.5. Each callback truncates the float, so
        // a value of 37.8 shows as 37.
        LeanTween.value(gameObject, TweenMoney, 0f, coins, 1f);
        LeanTween.value(gameObject, TweenExp, 0f, exp, 1.5f);
    }

    private void TweenFriend(float val)
    {
        int i = (int)val;
        Friendship.text = i.ToString();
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

    private void HeroGo()
    {
        Hero.gameObject.SetActive(true);
    }

    public void Go(RoleData leaderhero)
    {
        Debug.LogError(3);
        Debug.LogError(heros.Count);
        SetHeroIcon(leaderhero);
        SetHeroInt(heros);
        SetDropHeros(heros, heroQus);
        BossGetCard(heros);
        StartCoroutine(AnimationGo(heros.Count));
    }

    public void PlayAni_FaZhen()
    {
        FaZhen.SetActive(true);
    }


    public void PlayAni_Score()
    {
        Score.SetActive(true);
    }


    /// <summary>
    /// Ratings 1, 2 and 3 map to the Spine animations 1S, 2S and 3S. Any other value shows the
    /// object with whatever animation it already has.
    /// </summary>
    public void PlayAni_PingJia(int pingjia)
    {
        PingJia.SetActive(true);
        switch (pingjia)
        {
            case 1:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "1S";
                break;
            case 2:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "2S";
                break;
            case 3:
                PingJia.GetComponent<SkeletonAnimation>().AnimationName = "3S";
                break;
        }
    }

    private void NpcGo()
    {
        Npc_zuoci_Icon.SetActive(true);
    }
}
