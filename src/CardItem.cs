/*
 * Drives one hero card in the formation screen: it holds the hero's BattleConfig, shows leader or
 * aid tags, computes a fight value, and loads the hero's asset bundle to display its Spine model.
 * A static CList tracks every enabled card, so selecting one card sets State on all of them, and
 * each State change is reported to the parent UiEmbattle. The Setup methods share one path: cache
 * UiEmbattle, copy hero data through GetHeroMs, hide the tag, then request the asset from
 * ResManager. The ResManager callback assigns the skeleton, forces the model layer, and, for the
 * load and aid variants, notifies UiEmbattle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardItem : MonoBehaviour
{
    public GameObject MyLoadHero;
    public GameObject MyModle;
    public SkeletonAnimation SkeletonAnimation;
    public GameObject Leader;
    public int FightValue;
    public GameObject Warning;
    public bool IsWaring;
    public BattleConfig MyHerosMs;
    public BoxCollider BoxCollider;
    public String MyHeroName;
    public String MyHeroId;
    public String MySystemId;
    public bool Isleader;
    public bool IsAidHeros;
    public int MyHeroSeat;
    UiEmbattle _uiEmbattle;

    /// <summary>
    /// Only enabled cards are in this list, since OnEnable adds and OnDisable removes.
    /// </summary>
    public static List<CardItem> CList = new List<CardItem>();

    private void Awake()
    {
        SpringPosition sp = GetComponent<SpringPosition>();
        // The press handler only prints a message on press and on release.
        UIEventListener.Get(gameObject).onPress = MyOnPress;
        if (sp)
        {
            sp.onFinished += OnFinish_Pos;
        }
    }

    public bool _state;

    public GameObject guide;

    public bool State
    {
        get { return _state; }
        // UiEmbattle is found lazily from the parent if no Setup call supplied it; true selects
        // this card in the panel, and false closes the animation for its config.
        set
        {
            _state = value;
            if (_uiEmbattle == null)
            {
                _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
            }

            if (_state)
            {
                _uiEmbattle.SerCurrentCard(gameObject);     //控制ui详情里的卡牌状态
            }
            else
                _uiEmbattle.CloseAnimation(MyHerosMs);
        }
    }

    void OnDisable()
    {
        CList.Remove(this);
    }

    void OnEnable()
    {
        CList.Add(this);
    }

    public void Setup_AidHero(BattleConfig ms, UiEmbattle uiEmbattle,bool otherisnull = false)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);
        CloseUi();
        if (otherisnull)
            SetupPerson_LoadAidHeroOtherIsNull();
        else
            SetupPerson_LoadAidHero();
    }

    public void Setup_Load(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);
        CloseUi();
        SetupPerson_Load();
    }

    public void Setup_Selecet(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);
        CloseUi();
        SetupPerson_Select();
    }

    public static void SetOff()
    {
        foreach (var card in CList)
        {
            if (card.State)
            {
                card.State = false;
            }
        }
    }

    public BattleConfig GetMySeat(int row, int column)
    {
        // Seats fill a 3-by-3 grid by rows: row 2, column 3 gives seat 6.
        MyHerosMs.seat = column + (row - 1)*3;          //3*3矩阵
        //Column--列数
        //Row----行数
        return MyHerosMs;
    }

    public void SeleceThis()
    {
        foreach (var card in CList)
        {
            // Every card in CList, unselected ones included, goes through the State setter, so
            // each of the others calls CloseAnimation.
            card.State = card == this;                  //当前编号的card.State改为true
        }
        ShowCradInfo();
    }

    public void SelectThisAsDefault()
    {
        foreach (var card in CList)
        {
            card.State = card == this;                  //当前编号的card.State改为true
        }
    }

    public void Leader_Cancel()                                 //取消统帅
    {
        Isleader = false;
        if (IsAidHeros)
        {
            return;
        }
        // Type -1, which SetLeaderAndAid shows with the aid tag, is left alone; any other type
        // becomes 0 and the tag is hidden, and aid cards return before this point.
        if (MyHerosMs.hero.Type != -1)
        {
            MyHerosMs.hero.Type = 0;
            Leader.SetActive(false);
        }
    }

    public void Leader_Set()                                    //统帅设置为这个类型
    {
        Isleader = true;
        MyHerosMs.hero.Type = 1;
        Leader.GetComponent<UISprite>().spriteName = "tongshuai_tag";                   //添加类型标签
        Leader.SetActive(true);
    }

    public void SetAid()                                        //上阵设置为支援
    {
        Isleader = false;
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";               //添加支援的类型标签
        Leader.SetActive(true);
    }

    public void GetHeroMs(BattleConfig ms)                      //获得英雄数据的方法
    {
        MyHerosMs = ms;                                         //MyHerosMs---代表英雄信息
        MySystemId = ms.hero._id; 
        MyHeroId = ms.hero.CardId;
        MyHeroName = MyHerosMs.hero.Name;                   //英雄名
        MyHeroSeat = ms.seat;
        // Type 1 marks the leader, matching Leader_Set and SetLeaderAndAid.
        Isleader = ms.hero.Type == 1;
        CalculateFightValue();
    }

    public void Aider_Set()                                 //设置为支援角色类型
    {
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        Leader.SetActive(true);
    }

    public void Rest()                                  //卸下并重置属性
    {
        // The card goes back to the Breed pool, its drag is re-enabled, and it is parented back
        // under the UiEmbattle bag, so Setup must run again before the card is reused.
        Breed.Instance().Get("CardItem").Unspawn(gameObject);
        MyDragDrop mm = GetComponent<MyDragDrop>();
        if (mm)
        {
            mm.enabled = true;
        }
        Isleader = false;
        IsAidHeros = false;
        Warning.SetActive(false);
        FightValue = 0;
        MyHeroSeat = 0;
        transform.parent = _uiEmbattle.Bag.transform;
    }

    public void SetWarning()                            //设置警示
    {
        Warning.SetActive(false);
        IsWaring = false;
        if (MyHerosMs == null)
        {
            return;
        }
        // The warning shows only for a hero whose Character is 0 sitting on a seat other than 1 or
        // 4; a null config or any other Character leaves it cleared.
        if (MyHerosMs.hero.Character != 0)
        {
            return;
        }
        if (MyHeroSeat == 1 || MyHeroSeat == 4)
        {
            return;
        }
        IsWaring = true;
        Warning.SetActive(true);
    }

    void MyOnPress(GameObject ob, bool isPressed)
    {
        if (isPressed)
        {
            print("按下");
        }
        else
        {
            print("放起");
        }
    }

    void CreatHeroModel(BattleConfig config)
    {
    }

    private void CalculateFightValue()                           //计算战力
    {
        var herMs = MyHerosMs.hero;

        var q = herMs.lvData[herMs.CurrQualityIndex].Quality;                   //品质数据
        var atk_Speed = herMs.ATKS;                                             //攻速
        // HP and attack come from the quality entry at CurrQualityIndex, plus Level times that
        // entry's per-level delta.
        var hp = herMs.lvData[herMs.CurrQualityIndex].Hp_Max + herMs.Level*herMs.lvData[herMs.CurrQualityIndex].Hp_MaxDelta;
        var atk = herMs.lvData[herMs.CurrQualityIndex].ATK + herMs.Level*herMs.lvData[herMs.CurrQualityIndex].ATKDelta;
        var cri = herMs.Critical;
        var criAdd = herMs.CriticalAdd;
        var dodge = herMs.Dodge;

        // Example: hp 1000, atk 200, ATKS 2, Critical 3, CriticalAdd 10, Dodge 2 gives 100 + 100 +
        // 15 + 10 + 14 = 239.
        var basef = Math.Round(hp * 0.1 + atk * 1 / atk_Speed + cri * 5f + criAdd * 1 + dodge * 7f, 2);

        Debug.Log("hpdel:" + 0.1 + " cridel: " + 5  + "criadddel:  " + 1 + "  dodgedel:" + 7);
        Debug.Log("基本战力:" + basef);

        // captainf is added into an int, so q is integral and q/2 and q/3 truncate: quality 2 with
        // active skill level 3 gives 1.5*70 + 0.6*2 = 106.2.
        var skillf = (q/2 + 0.5)*70d + (q/3 + 0.6)*1d*(herMs.SkillKill.Level - 1);          //主动战力（与英雄的品阶直接挂钩、主动技能）
        Debug.Log("主动战力:" + skillf);

        // Quality 2 with captain skill level 3 gives 100 + 20*2*3 = 220.
        var captainf = 100 + 20*q*herMs.SkillCaptain.Level;              //统帅技能
        Debug.Log("统帅战力:" + captainf);

        // Each part is truncated separately before summing: 239 + 106 + 220 = 565.
        FightValue = (int)basef + (int)skillf + captainf;
    }

    void CloseUi()
    {
        if (IsAidHeros)
        {
            return;
        }
        Leader.SetActive(false);
    }

    void ShowCradInfo()
    {
        _uiEmbattle.SelectCard(this, true);
    }

    #region Load资源

    void SetupPerson_LoadAidHero()
    {
        ResManager.Instance.GetRes(Config.GetHeroPath(MyHeroId), LoadRes_LoadAidHeros);
    }

    void SetupPerson_LoadAidHeroOtherIsNull()
    {
        ResManager.Instance.GetRes(Config.GetHeroPath(MyHeroId), LoadRes_LoadAidHerosOhterIsNull);
    }

    void SetupPerson_Load()
    {
        bool isCash = ResManager.Instance.GetRes(Config.GetHeroPath(MyHeroId), LoadRes_Load);
    }

    void SetupPerson_Select()
    {
        ResManager.Instance.GetRes(Config.GetHeroPath(MyHeroId), LoadRes_Select);
    }


    void SetLeaderAndAid(BattleConfig ms)
    {
        if (ms.hero.Type == 1)
        {
            Leader.SetActive(true);
            Leader.GetComponent<UISprite>().spriteName = "buzhen_zhujiangtag";              //主将图片
        }
        if (ms.hero.Type == -1)
        {
            Leader.SetActive(true);
            Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag"; 
        }
    }

    void LoadRes_LoadAidHeros(LoadHelper data)
    {
        // The bundle's main asset is the hero prefab. If its HeroManager has no SkeletonAnimation
        // reference, it is filled from the child named Model, and if that has no data asset, the
        // one on MyModel is used instead.
        var go = (GameObject)data.www.assetBundle.mainAsset;
        SaveAidHero(go);

        if (go.GetComponent<HeroManager>().MySkeletonAnimation == null)             //赋值
        {
            go.GetComponent<HeroManager>().MySkeletonAnimation = go.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        var skeleDataAsset = go.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        if (!skeleDataAsset)
            skeleDataAsset = go.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;

        SetModle(skeleDataAsset);
        _uiEmbattle.CheckAidHerosRes(this);                                      //管理支援角色模型，放到对话框中
    }

    void LoadRes_LoadAidHerosOhterIsNull(LoadHelper data)
    {
        var go = (GameObject)data.www.assetBundle.mainAsset;
        SaveAidHero(go);

        if (go.GetComponent<HeroManager>().MySkeletonAnimation == null)             //赋值
        {
            go.GetComponent<HeroManager>().MySkeletonAnimation = go.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        var skeleDataAsset = go.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        if (!skeleDataAsset)
            skeleDataAsset = go.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;

        SetModle(skeleDataAsset);
        _uiEmbattle.CheckAidHerosResOhterIsNull(this);                                      //管理支援角色模型，放到对话框中
    }

    void LoadRes_Load(LoadHelper data)
    {
        var go = (GameObject)data.www.assetBundle.mainAsset;
        // The hero is saved only when UiEmbattle.LoadHeros has no entry for its _id, so the same
        // hero is not stored twice.
        if (!_uiEmbattle.LoadHeros.ContainsKey(MyHerosMs.hero._id))
        {
            SaveHero(go);
        }

        if (go.GetComponent<HeroManager>().MySkeletonAnimation == null)             //赋值
        {
            go.GetComponent<HeroManager>().MySkeletonAnimation = go.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        var skeleDataAsset = go.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        if (!skeleDataAsset)
            skeleDataAsset = go.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;

        SetModle(skeleDataAsset);

        _uiEmbattle.CheckResoure(this);
    }

    void LoadRes_Select(LoadHelper data)
    {
        var go = (GameObject)data.www.assetBundle.mainAsset;
        SaveHero(go);

        if (go.GetComponent<HeroManager>().MySkeletonAnimation == null)             //赋值
        {
            go.GetComponent<HeroManager>().MySkeletonAnimation = go.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        var skeleDataAsset = go.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        if (!skeleDataAsset)
            skeleDataAsset = go.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;

        SetModle(skeleDataAsset);
    }

    void SetModle(SkeletonDataAsset skeletonDataAsset)
    {
        SkeletonAnimation.skeletonDataAsset = skeletonDataAsset;
        // After the data asset is swapped, Clear and Reset rebuild the skeleton from it, and then
        // Idle loops on track 0.
        SkeletonAnimation.skeletonDataAsset.Clear();
        SkeletonAnimation.Reset();
        SkeletonAnimation.state.SetAnimation(0, "Idle", true);
        SkeletonAnimation.gameObject.SetActive(true);                       
        SetLayer();
    }

    void SetLayer()
    {
        // SetLayerRepeat retries every 0.1 s until MyModle is on layer 11 and then cancels itself,
        // while SetLayerEnsure keeps re-checking every 4 s.
        InvokeRepeating("SetLayerRepeat", 0,0.1f);
        InvokeRepeating("SetLayerEnsure", 0, 4f);

    }

    void SetLayerRepeat()
    {
        if (MyModle.layer != 11)
        {
            MyModle.layer = 11;
        }
        else
        {
            CancelInvoke("SetLayerRepeat");
        }
    }

    void SetLayerEnsure()
    {
        if (MyModle.layer != 11)
        {
            MyModle.layer = 11;
        }
    }

    void OnFinish_Pos()
    {
        // This runs when SpringPosition finishes; the collider is fetched if it was not assigned,
        // and its center is moved to z -2.
        if(!BoxCollider)
            BoxCollider = GetComponent<BoxCollider>();
        BoxCollider.center = new Vector3(0,0,-2);
    }

    void SetGuideFalse()
    {
        _uiEmbattle.Guide.SetActive(false);
    }

    GameObject SaveHero(GameObject assetOb)
    {
        return null;
    }

    void SaveAidHero(GameObject assetOb)
    {
    }
    #endregion

    public void RemoveHero()
    {
    }


}
