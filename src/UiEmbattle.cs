/*
 * Runs the team-formation screen. It loads a stored team of BattleConfig entries, spawns pooled
 * CardItem objects into two three-slot rows, keeps leadership and fight-value totals, picks a
 * leader and can add an aid hero taken from UIDataManager.AidRole. OnEnable maps the battle type
 * to GameManager.GAMEMODE and calls Setup, which resets state and spawns one card per stored hero.
 * Each loaded card reports to CheckResoure, and the call that brings LordResCount up to ResCount
 * does the remaining layout, leader, aid-hero and total work. SelectCurrentTeam is the shared team
 * list that adding and removing edit in place, and OnDisable saves it when a row still holds a
 * card. Commit either uploads a defence formation or starts a battle chosen by GAMEMODE, while
 * tutorial steps 4 and 6 of UIDataManager.localGuideStep switch guide objects and limit what the
 * player can do.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System;
using PureMVC.Patterns;

public class UiEmbattle : MonoBehaviour
{
    private const float FDistance = 10f;
    /// <summary>
    /// Static mode flag. When true, Setup prefers stored team 2 and commit uploads a defence
    /// formation instead of starting a fight. OnDisable clears it, and so do a successful defence
    /// upload and every normal commit.
    /// </summary>
    public static bool IsDefence;
    /// <summary>
    /// Makes Setup run only once per enable. OnDisable clears it so the next enable sets the screen
    /// up again.
    /// </summary>
    public bool HasSetup;
    public int TeamFightValue;
    public UILabel TeamFightLabel;
    /// <summary>
    /// Set for 0.6 seconds after each enable through Invoke("Wati"). OnClick_Commit ignores clicks
    /// while it is true.
    /// </summary>
    public bool NeedWait;
    public GameObject IgnoreBox;
    public GameObject CurrentCard;
    public EmbatPlotWarning EmbatPlotWarning;
    public CardMsLoad CardMsLoad;
    public bool IsLoadHeros;
    public Color Color;
    public UIPanel Tip;
    public UILabel ChangeLabel;
    /// <summary>
    /// Keyed by hero _id. Clear_AllData removes the aid hero's entry and destroys AidHeroGameObject
    /// only when that key is present.
    /// </summary>
    public Dictionary<string, GameObject> LoadHeros = new Dictionary<string, GameObject>();
    public Transform Bag;
    public MyUiGrid Row1;
    public MyUiGrid Row2;
    /// <summary>
    /// The row whose trigger was clicked last. AddHero places a hero chosen from the bag into this
    /// row.
    /// </summary>
    public MyUiGrid CurrentRow;
    public GameObject Rows;
    public GameObject Camera3D;
    public List<ChooseTeam> TemTeams;
    public GameObject Guide;
    public GameObject LeaderTip;
    public GameObject Guide1;
    public GameObject Guide3;
    public GameObject Guide4;
    public GameObject Guide5;
    public GameObject Guide6;
    public GameObject Guide7;
    public GameObject AidHeroGameObject;
    public bool AidHeroHasLoad;
    public BattleConfig AidBattleConfig;
    /// <summary>
    /// Cards that have reported through CheckResoure. SetPosition sorts them by seat, and NoLeader
    /// and SetDefaultLeader search them.
    /// </summary>
    public List<CardItem> CardsList;
    /// <summary>
    /// Team slots from UIDataManager.GetBattleConfig. Removing a hero empties its slot instead of
    /// deleting it, so the list length stays fixed and StoreLastTeam can pair index i with the
    /// stored config's index i.
    /// </summary>
    public List<BattleConfig> SelectCurrentTeam = new List<BattleConfig>();
    /// <summary>
    /// Team number restored from the PlayerPrefs key "TeamNum" in OnEnable.
    /// </summary>
    public int ChooseTeamNum;
    public GameObject PreCardItem;
    public bool Draging;
    /// <summary>
    /// Number of card loads Setup expects. DataCorrection_PlayerCurrentTeam raises it by one per
    /// kept hero and SureHasOneHero lowers it by one per dropped hero.
    /// </summary>
    public int ResCount;
    /// <summary>
    /// Number of CheckResoure callbacks received so far. When it reaches ResCount the team is taken
    /// as fully loaded.
    /// </summary>
    public int LordResCount;
    public GameObject AidHero;
    public GameObject DragObj;
    public MyUiButton BChangeMode;
    public MyUiButton BDetails;
    public GameObject GuangZhuHong;
    public GameObject GuangZhuLan;
    public GameObject BlankCard;
    public GameObject DragHeroTip;
    public UISprite Flag;
    public UISprite FlagFrame;
    public UILabel LabelAid;
    public UILabel LabelLeader;
    public UILabel LabelLeadshipTotal;
    public UILabel LabelLeadshipCurrent;
    /// <summary>
    /// Indexed directly by seat number. SetSeatsEffect touches indexes 1 to 6, so this list needs
    /// at least seven entries, and the same holds for SeatsEffect.
    /// </summary>
    public List<UISprite> AttackModeSeatList;
    public GameObject SeatsEffectAll;
    public List<GameObject> SeatsEffect;
    /// <summary>
    /// Pool registered under the name "CardItem". It is created once, by whichever of Start or
    /// Setup finds it null first.
    /// </summary>
    private BreedPool _cardPool;
    public Transform StoreLoadHeros;
    public int step;
    /// <summary>
    /// Blocks a second commit while one is in progress. It is set when a commit starts and cleared
    /// on completion or on the early-return paths of the mode methods.
    /// </summary>
    public bool HasCommit;
    public HintManager HintManager;
    /// <summary>
    /// Leadership allowed, read from the role. LeadShipCurrent is the sum of the placed heroes'
    /// leadership and must not exceed it when adding from the bag.
    /// </summary>
    public int LeadShipTotal;
    public int LeadShipCurrent;
    public GameObject DragOutTips;
    public GameObject Trigger_Commit;
    public GameObject Trigger_ShowHeroDes;
    public GameObject Trigger_Row1;
    public GameObject Trigger_Row2;
    public GameObject Trigger_SetLeader;
    public TypewriterEffect TypewriterEffectAid;
    public TypewriterEffect TypewriterEffectLead;
    private Ray _ray;
    private RaycastHit _rayhit;
    public GameObject HitOb;
    private MyUiGrid _tryAddUiGrid;
    private Camera _camMain;
    /// <summary>
    /// Tutorial panels stepped through by OnClick_Guide. ResetGuide and OnClick_Guide use indexes 0
    /// to 4, so at least five entries are needed.
    /// </summary>
    public GameObject[] Guide_StepList;
    /// <summary>
    /// Tutorial position counter. ResetGuide sets it to 0 and OnClick_Guide raises it by one per
    /// click.
    /// </summary>
    public int astep;
    /// <summary>
    /// Created on first use in ShowBag. A bag pick sets its VO, which calls AddHeroFromBag through
    /// onVOChange, and RemoveHero clears the VO so the same hero can be picked again.
    /// </summary>
    private CardGridItem heroGrid;

    /// <summary>
    /// Hooks the five trigger objects' click handlers through NGUI's UIEventListener. Awake runs
    /// before OnEnable, so the handlers exist before the first Setup.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(Trigger_Commit).onClick = OnClick_Commit;
        UIEventListener.Get(Trigger_ShowHeroDes).onClick = OnClick_ShowHeroDes;
        UIEventListener.Get(Trigger_SetLeader).onClick = OnClick_SetLeader;
        UIEventListener.Get(Trigger_Row1).onClick = OnClick_ShowBag_Row1;
        UIEventListener.Get(Trigger_Row2).onClick = OnClick_ShowBag_Row2;

    }

    /// <summary>
    /// Each click hides the current guide panel and shows the next one: the first click goes from
    /// entry 0 to 1 and the fourth goes from 3 to 4. Clicks after the fourth only raise astep.
    /// </summary>
    private void OnClick_Guide(GameObject ob)
    {
        astep = astep + 1;
        switch (astep)
        {
            case 1:
                Guide_StepList[0].SetActive(false);
                Guide_StepList[1].SetActive(true);
                break;
            case 2:
                Guide_StepList[1].SetActive(false);
                Guide_StepList[2].SetActive(true);
                break;
            case 3:
                Guide_StepList[2].SetActive(false);
                Guide_StepList[3].SetActive(true);
                break;
            case 4:
                Guide_StepList[3].SetActive(false);
                Guide_StepList[4].SetActive(true);
                break;
            
        }
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so Setup normally creates the pool first. This null check
    /// keeps the pool from being registered twice.
    /// </summary>
    private void Start()
    {
        if (_cardPool == null)
        {
            CreatPool();
        }

        // Places the panel at its parent's origin.
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Puts the tutorial back on its first panel with the guide root hidden.
    /// </summary>
    private void ResetGuide()
    {
        astep = 0;
        Guide.SetActive(false);
        Guide_StepList[0].SetActive(true);
        Guide_StepList[1].SetActive(false);
        Guide_StepList[2].SetActive(false);
        Guide_StepList[3].SetActive(false);
        Guide_StepList[4].SetActive(false);
    }

    /// <summary>
    /// Resets the guide and asks for the NPC dialog list when fewer than two entries are loaded;
    /// the request's callback replaces DataSource.DiaList. Only at guide step 4 is the guide root
    /// shown; on any other step every guide object is hidden.
    /// </summary>
    private void SetOther()
    {
        ResetGuide();
        Debug.Log("进入布阵新手步骤为" + UIDataManager.Instance.localGuideStep);

        if (DataSource.DiaList.Count < 2)
        {
            Cmds1.GetNpcDialogList(
                delegate(Dictionary<string, NpcDialogConfig> callback) { DataSource.DiaList = callback; });
        }

        if (UIDataManager.Instance.localGuideStep == 4)
        {
            Guide.SetActive(true);
        }
        else
        {
            Guide.SetActive(false);
            Guide1.SetActive(false);
            Guide3.SetActive(false);
            Guide4.SetActive(false);
            Guide5.SetActive(false);
            Guide6.SetActive(false);
            Guide7.SetActive(false);
        }
        
    }

    /// <summary>
    /// Records the selected card. At guide step 6 it also moves the tutorial to the panel that asks
    /// the player to set a leader.
    /// </summary>
    public void SerCurrentCard(GameObject ob)
    {
        CurrentCard = ob;
        if (UIDataManager.Instance.localGuideStep == 6)
        {
            TeachSelectCardSetLeader();
        }
    }

    /// <summary>
    /// Order matters here. Flags are cleared, the team is saved while the rows still hold their
    /// cards, and only then are the cards reset and the rows emptied.
    /// </summary>
    private void OnDisable()
    {
        Guide.SetActive(false);
        HasSetup = false;

        if (AidHero != null)
        {
            AidHero.GetComponent<CardItem>().Rest();
        }

        
        IsDefence = false;
        IsLoadHeros = false;
        HasCommit = false;
        TeamFightValue = 0;
        TeamFightLabel.text = string.Empty;

        // TryStoreTeam counts the row cards and StoreLastTeam reads the leader from them, so this
        // must run before Row1 and Row2 are cleared below. An empty formation is not saved.
        if (TryStoreTeam())
        {
            StoreLastTeam();
        }
        
        
        BlankCard.SetActive(true);
        TypewriterEffectAid.enabled = false;
        TypewriterEffectLead.enabled = false;

        // Each row card gets Rest before the rows are cleared, so no card keeps its state into the
        // next Setup.
        foreach (var ob in Row1.List)
        {
            ob.GetComponent<CardItem>().Rest();
        }

        foreach (var ob in Row2.List)
        {
            ob.GetComponent<CardItem>().Rest();
        }
        Row1.Clear();
        Row2.Clear();


        // Tells PureMVC listeners through the facade to refresh the bag after the team is
        // released.
        Facade.Instance.SendNotification("UPDATE_BAG");

        if (AidHero == null)
        {
            return;
        }
    }

    /// <summary>
    /// Invoke target that ends the commit delay started in OnEnable.
    /// </summary>
    private void Wati()
    {
        NeedWait = false;
    }

    private void OnEnable()
    {
        SetOther();
        // When no camera is assigned, it is looked up by the object name "Camera3DUi".
        if (Camera3D == null)
        {
            Camera3D = GameObject.Find("Camera3DUi");
        }

        NeedWait = true;
        Invoke("Wati", 0.6f);

        // Start, WeekDup and any other battle type leave GAMEMODE at whatever value it already
        // had.
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Start:
                break;
            case SceneControl.BattleType.Level:
                GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
                break;
            case SceneControl.BattleType.Challenge:
                GameManager.GAMEMODE = GameManager.GameMODE.PVP;
                break;
            case SceneControl.BattleType.PaTaDup:
                GameManager.GAMEMODE = GameManager.GameMODE.INFINITI;
                break;
            case SceneControl.BattleType.TimeLimitDup:
                GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
                break;
            case SceneControl.BattleType.WeekDup:
                break;
            default:
                break;
        }

        Heros_Open();
        // The saved team number is used as is. A stored value below 1 (for example 0, where 0 - 1
        // < 0) falls back to team 1, and on first run team 1 is both saved and loaded.
        if (PlayerPrefs.HasKey("TeamNum"))
        {
            ChooseTeamNum = PlayerPrefs.GetInt("TeamNum");
            if (ChooseTeamNum - 1 < 0)
            {
                Setup(1);
            }
            else
            {
                Setup(ChooseTeamNum);
            }
        }
        else
        {
            ChooseTeamNum = 1;
            PlayerPrefs.SetInt("TeamNum", 1);
            Setup(1);
        }
    }

    /// <summary>
    /// Prints the list size, logs an error for each aid entry (Type -1) and logs how many entries
    /// hold a hero.
    /// </summary>
    private void Test_Action2(List<BattleConfig> list, int num)
    {
        print("第" + num + "队数量为： " + list.Count);
        var count = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].hero != null)
            {
                if (list[i].hero.Type == -1)
                {
                    Debug.LogError("我擦  援助有存啊");
                }
                
                count++;
            }
        }
        Debug.LogError((count));
    }

    /// <summary>
    /// Requests stage info with the fixed arguments 30 and 20 and prints each wave hero's CardId
    /// and name, or logs an error when a CardId is empty.
    /// </summary>
    private void Test_Action1()
    {
        print("Test");
        Cmds1.GetStageInfo(30, 20, delegate(ZhenConfig stageInfo)
        {
            var count = 0;
        
            foreach (var waveConfig in stageInfo.Waves)
            {
                count += 1;
                foreach (var heroinfo in waveConfig.Heros)
                {
                    if (string.IsNullOrEmpty(heroinfo.Value.Hero.CardId))
                    {
                        Debug.LogError("这个英雄没有ID" + heroinfo.Value.Hero.CardId + heroinfo.Value.Hero.Name);
                    }
                    else
                    {
                        print(heroinfo.Value.Hero.CardId + heroinfo.Value.Hero.Name);
                    }
                
                }
            }
            print(count);
        });
    }

    /// <summary>
    /// Builds the screen for one team and runs at most once per enable. In defence mode it uses
    /// stored team 2 and falls back to teamNum when team 2 has no hero. Cards are then spawned and
    /// report back through CheckResoure; when the team is empty, Op_TeamNull does that finishing
    /// work instead.
    /// </summary>
    public void Setup(int teamNum)
    {
        
        if (HasSetup)
        {
            return;
        }

        HasSetup = true;
        if (IsDefence)
        {
            ChangeDeLabel();
            SelectCurrentTeam = GetStoreTeam(2);
            if (CheckPlayerTeamHasPerson(SelectCurrentTeam) == false)
            {
                SelectCurrentTeam = GetStoreTeam(teamNum);
            }
        }
        else
        {
            SelectCurrentTeam = GetStoreTeam(teamNum);
            ChangeNormalLabel();
        }


        // Must come before DataCorrection_PlayerCurrentTeam, because it zeroes ResCount and
        // LordResCount, which that call then counts up again.
        Clear_AllData();
        SetRoleLeaderShip();
        if (Try_CreatPool())
        {
            CreatPool();
        }
        
        // Aid flags start cleared. AidHero_Get sets them again only if an aid hero is actually
        // taken.
        DataSource.HasAidHero = false;
        DataSource.HasFriendHero = false;
        AidHeroHasLoad = false;
        // Empties blank slots and any stored aid slot (Type -1) and counts the rest. For example,
        // three heroes plus one aid slot leave ResCount at 3.
        SelectCurrentTeam = DataCorrection_PlayerCurrentTeam(SelectCurrentTeam);
        
        int localGuideStep = UIDataManager.Instance.localGuideStep;
        // Runs after the count above because it subtracts one per dropped hero. For example, three
        // heroes with one on the tutorial list go from ResCount 3 to 1.
        if (localGuideStep == 4)
        {
           SureHasOneHero(SelectCurrentTeam);
        }

        // With no hero, no card spawns and CheckResoure never fires, so the aid hero and totals
        // have to be handled directly.
        if (CheckPlayerTeamHasPerson(SelectCurrentTeam))
        {
            CreatCardItem(SelectCurrentTeam);
        }
        else
        {
            Op_TeamNull();
        }
    }

    

    /// <summary>
    /// Callback for a loaded aid card. It places the card in the first row that has room, puts its
    /// model on layer 11 like the other cards, refreshes the seat sprites and unblocks commit
    /// through AidHeroHasLoad.
    /// </summary>
    public void CheckAidHerosRes(CardItem carditem)
    {
        SetAidHeroPos(carditem.gameObject);
        SetSingleLayer(carditem.MyModle, 11);
        SetSeatsEffect();
        AidHeroHasLoad = true;
    }
    
    /// <summary>
    /// Same as CheckAidHerosRes but also calls SetSeatWithMode. It is chosen when the aid hero was
    /// added to an otherwise empty team.
    /// </summary>
    public void CheckAidHerosResOhterIsNull(CardItem carditem)
    {
        SetAidHeroPos(carditem.gameObject);
        SetSingleLayer(carditem.MyModle, 11);
        SetSeatWithMode();
        SetSeatsEffect();
        AidHeroHasLoad = true;
    }

    /// <summary>
    /// Called once per loaded hero card. Every call records the card and applies or clears its
    /// leader mark. Only the call that brings LordResCount up to ResCount goes past the early
    /// return; for example, with ResCount 3 the third call does the layout, leader choice, aid hero
    /// and totals.
    /// </summary>
    public void CheckResoure(CardItem carditem)
    {
        
        LordResCount++;
        CardsList.Add(carditem);

        
        // A card stored with Type 1 is the saved leader and is made leader and selected; every
        // other card has its leader mark cleared.
        if (Try_SetLeader(carditem))
        {
            SetLeader(carditem);
            SelectCard(carditem);
        }
        else
        {
            carditem.Leader_Cancel();
        }

        
        if (LordResCount < ResCount)
        {
            return;
        }

        // If no loaded card is Type 1, SetDefaultLeader picks one from the saved seat or the first
        // card.
        if (NoLeader())
        {
            SetDefaultLeader();
        }
        
        CheckWarning();
        SetPosition();
        
        SetLayer();
        
        // The aid hero is added after SetPosition has filled the rows, so SetAidHeroPos sees which
        // row still has room.
        if (Try_GetAidHero())
        {
            var info = AidHero_Get();

            if (info != null)
            {
                AidHero_Add(info);
            }   
        }
        else
        {
            ClearAidLabel();
        }

        // Recomputed from all live cards after loading, instead of being built up card by card.
        CalculateAllFightValue();
        Active();
        SetSeatsEffect();

        SetSeatWithMode();
        // SetLayer runs again 0.2 seconds later, and unused assets are unloaded after 0.5 seconds.
        Invoke("SetLayer", .2f);
        Invoke("CollectRes", .5f);
        
        DoTeach1();
        DoTeach2();
        
        IsLoadHeros = true;
    }

    /// <summary>
    /// Resources.UnloadUnusedAssets frees loaded assets that nothing references any longer.
    /// </summary>
    private void CollectRes()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Shows the 3D camera and seat effects. ShowBag hides them while the bag is open and
    /// AddHeroFromBag shows them again, whatever the outcome; nothing happens while Camera3D is
    /// null.
    /// </summary>
    public void Heros_Open()
    {
        if (Camera3D)
        {
            SeatsEffectAll.SetActive(true);
            Camera3D.SetActive(true);
        }
    }

    public void Heros_Close()
    {
        if (Camera3D)
        {
            SeatsEffectAll.SetActive(false);
            Camera3D.SetActive(false);
        }
    }

    public void SetSeatWithMode()
    {
    }

    /// <summary>
    /// Always hides both highlight objects first. Unless off is set, it moves GuangZhuHong (mode 0)
    /// or GuangZhuLan (any other mode) to the seat sprite's world position, shifts it by -180 on
    /// local z and shows it.
    /// </summary>
    public void SetGuangZhu(int mode = 0, int seat = 0, bool off = false)
    {
        
        GuangZhuHong.SetActive(false);
        GuangZhuLan.SetActive(false);
        
        if (off)
        {
            return;
        }
        
        if (mode == 0)
        {
            GuangZhuHong.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuHong.transform.localPosition += new Vector3(0 , 0 , -180);
            GuangZhuHong.SetActive(true);
        }
        else
        {
            GuangZhuLan.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuLan.transform.localPosition += new Vector3(0 , 0 , -180);
            GuangZhuLan.SetActive(true);
        }
    }

    /// <summary>
    /// Puts every recorded card's model on layer 11. Only the model object is changed, not its
    /// children.
    /// </summary>
    public void SetLayer()
    {
        foreach (var carditem in CardsList)
        {
            carditem.MyModle.layer = 11;
        }
    }

    public void OpenDia()
    {
    }

    /// <summary>
    /// Matches by reference and empties the slot instead of deleting it, so slot indexes stay
    /// aligned with the stored team.
    /// </summary>
    public void RemoveHero_InStoreTeam(BattleConfig config)
    {
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == config)
            {
                SelectCurrentTeam[i].hero = null;
                SelectCurrentTeam[i].subHero = null;
                SelectCurrentTeam[i].seat = 0;
            }
        }
    }

    /// <summary>
    /// Swaps the slot that holds the same BattleConfig reference for target; other slots are left
    /// alone.
    /// </summary>
    public void ReplaceHero_InStoreTeam(BattleConfig source, BattleConfig target)
    {
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == source)
            {
                SelectCurrentTeam[i] = target;
            }
        }
    }

    /// <summary>
    /// Loads the detail panel, updates the leader button for this card and hides the blank
    /// placeholder card.
    /// </summary>
    public void SelectCard(CardItem card, bool needGridStart = true)
    {
        CardInfo_Load(card);

        CheckLeader(card);
        
        CurrentCard = card.gameObject;
        BlankCard.SetActive(false);
    }

    public void PreLoad()
    {
    }

    /// <summary>
    /// Shows the warning as soon as any live card has IsWaring set; otherwise hides it.
    /// </summary>
    public void CheckWarningTips()
    {
        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.IsWaring)
            {
                WarningTips(true);
                return;
            }
        }
        WarningTips();
    }
    /// <summary>
    /// Order: clear the bag selection, subtract the card's leadership and fight value, drop it from
    /// whichever row holds it, pick a new leader if needed, empty its team slot, then return the
    /// object to the pool.
    /// </summary>
    public void RemoveHero(GameObject ob)
    {
        
        if (heroGrid != null)
        {
            heroGrid.ResetItemVO(null);
        }
        
        
        var item = ob.GetComponent<CardItem>();
        var info = item.MyHerosMs;
        
        LeaderShipSet_Sub(info);
        TeamFightSet_Sub(item);
        Row1.Remove(ob);
        Row2.Remove(ob);
        // Clears the leader mark on the hero object itself, because RemoveHero_InStoreTeam only
        // detaches the hero from its slot. ReSetLeader then picks the first non-aid card still in
        // a row.
        if (IsLeader(info))
        {
            info.hero.Type = 0;
            ReSetLeader();
        }
        RemoveHero_InStoreTeam(info);
        CurrentCard = null;
        BlankCard.SetActive(true);
        Breed.Instance().Get("CardItem").Unspawn(ob);
    }
    /// <summary>
    /// In defence mode it copies each non-aid hero and seat into stored team 2 at the same slot
    /// index. It then saves all battle configs and stores the first leader found in Row1, then
    /// Row2, under the PlayerPrefs key "TeamLeader". With no leader card, the old saved value
    /// stays.
    /// </summary>
    public void StoreLastTeam()
    {
        if (IsDefence)
        {
            var storeConfig = UIDataManager.Instance.GetBattleConfig(2);
   
            // storeConfig[i] is written for each filled slot, so stored team 2 must have at least
            // as many entries as SelectCurrentTeam. Slots that are empty or hold an aid hero are
            // left as they were.
            for (var i = 0; i < SelectCurrentTeam.Count; i++)
            {
                if (SelectCurrentTeam[i].hero == null)
                {
                    continue;
                }
                
                if (SelectCurrentTeam[i].hero.Type == -1)
                {
                    continue;
                }

                storeConfig[i].hero = SelectCurrentTeam[i].hero;
                storeConfig[i].seat = SelectCurrentTeam[i].seat;
            }
        }

        UIDataManager.Instance.SaveBattleConfig();

        foreach (var item in Row1.List)
        {
            var card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == 1)
            {
                PlayerPrefs.SetInt("TeamLeader", card.MyHerosMs.seat);
                return;
            }
        }
        
        foreach (var item in Row2.List)
        {
            var card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == 1)
            {
                PlayerPrefs.SetInt("TeamLeader", card.MyHerosMs.seat);
                return;
            }
        }
    }

    /// <summary>
    /// These Hint_ methods each show a fixed text through HintManager; the bag and fatigue versions
    /// also pass a JumpType.
    /// </summary>
    public void Hint_OverLeadership()
    {
        HintManager.Hint("领导力不足");
    }

    public void Hint_OverPerson()
    {
        HintManager.Hint("只能上阵5名武将");
    }

    public void Hint_NoneHeros()
    {
        HintManager.Hint("没有能上场的武将");
    }

    public void Hint_ServerError()
    {
        HintManager.Hint("网络出错，阵型无法保存");
    }

    public void Hint_BagIsLow()
    {
        HintManager.Hint("背包空间不足", HintManager.JumpType.Bag);
    }

    public void Hint_LowFatigue()
    {
        HintManager.Hint("体力不足", HintManager.JumpType.Shop);
    }
    
    

    /// <summary>
    /// Builds the lookup key from the hero's Name plus a fixed suffix and, when
    /// Global.SkillDescDict has it, fills the text with the captain skill values through MakeText.
    /// It then clears the leader mark on every card, marks this one, stops the leader prompt and
    /// advances the step-6 tutorial.
    /// </summary>
    public void SetLeader(CardItem item)
    {
        var key = item.MyHerosMs.hero.Name + "的统帅计";
        if (item.MyHerosMs.hero.SkillCaptain != null)
        {
            // LevelData is indexed by SkillCaptain.Level directly, so Level must be a valid index;
            // for example, Level 2 needs at least three entries.
            var values = item.MyHerosMs.hero.SkillCaptain.LevelData[item.MyHerosMs.hero.SkillCaptain.Level].Values;

            if (Global.SkillDescDict.ContainsKey(key))
            {
                var text = Global.SkillDescDict[key];
                var result = MakeText(text, values);
                LabelLeader.text = result;
                // Turning the typewriter off and then on restarts its reveal on the new text.
                TypewriterEffectLead.enabled = false;
                TypewriterEffectLead.enabled = true;
            }
        }


        // Clearing every card first means only one card carries the leader mark afterwards.
        foreach (var cardItem in CardItem.CList)
        {
            cardItem.Leader_Cancel();
        }

        item.Leader_Set();
        LeadAni_Close();
        OnFinish_SetLeader();
    }

    /// <summary>
    /// Selects the first live card and does nothing when none exist.
    /// </summary>
    public void SelectOne()
    {
        if (CardItem.CList.Count == 0)
        {
            return;
        }
        SelectCard(CardItem.CList[0]);
    }

    /// <summary>
    /// Hides every seat effect, then sets a sprite on each occupied seat, with one name for aid
    /// cards and another for the rest. Each seat from 1 to 6 left unoccupied gets its effect shown
    /// and the empty-seat sprite. For example, cards on seats 1 and 4 leave effects on seats 2, 3,
    /// 5 and 6.
    /// </summary>
    public void SetSeatsEffect()
    {
        foreach (var item in SeatsEffect)
        {
            item.SetActive(false);
        }

        // Seats are numbered 1 to 6. Seat 0 means no seat and is skipped below.
        var list = new List<int> { 1, 2, 3, 4, 5, 6};

        foreach (var item in CardItem.CList)
        {
            if (item.MyHeroSeat != 0)
            {
                list.Remove(item.MyHeroSeat);
                if (item.MyHerosMs.hero.Type == -1)
                {
                    AttackModeSeatList[item.MyHeroSeat].spriteName = "buzhenlansedizuo";
                }
                else
                {
                    AttackModeSeatList[item.MyHeroSeat].spriteName = "buzhandizuo1";    
                }
                
            }
            
        }
        
        foreach (var i in list)
        {
            SeatsEffect[i].SetActive(true);
            AttackModeSeatList[i].spriteName = "buzhenhuisedizuo";
        }
    }

    public void CloseAnimation(BattleConfig info)
    {
        
    }

    /// <summary>
    /// Reads Leadership for the hero's current quality index and converts it to int through its
    /// string form. The total is kept in step in three places: the field,
    /// DataSource.LeaderValueCurrent and the label, which TryAddHero reads back.
    /// </summary>
    public void LeaderShipSet_Add(BattleConfig config)
    {
        var increment = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        LeadShipCurrent += increment;
        DataSource.LeaderValueCurrent = LeadShipCurrent;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    /// <summary>
    /// A null config is ignored. Otherwise it mirrors LeaderShipSet_Add with a subtraction.
    /// </summary>
    public void LeaderShipSet_Sub(BattleConfig config)
    {
        if (config == null)
        {
            return;
        }

        var decrement = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        
        LeadShipCurrent -= decrement;
        DataSource.LeaderValueCurrent = LeadShipCurrent;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    /// <summary>
    /// Replaces source's leadership with target's. For example, a total of 20 with source 5 and
    /// target 8 becomes 23; only the field and the label are updated.
    /// </summary>
    public void LeaderShipSet_Change(BattleConfig source, BattleConfig target)
    {
        var sour = Convert.ToInt32(source.hero.lvData[source.hero.CurrQualityIndex].Leadership.ToString());
        var tar = Convert.ToInt32(target.hero.lvData[target.hero.CurrQualityIndex].Leadership.ToString());
        LeadShipCurrent = LeadShipCurrent - sour + tar;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    /// <summary>
    /// Type 1 is the leader mark that the methods of this class test for.
    /// </summary>
    private bool Try_SetLeader(CardItem item)
    {
        if (item.MyHerosMs.hero.Type == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sorts by seat, ascending, then appends each card to a row. Seat 3 or lower, including 0,
    /// goes to Row1 and higher seats go to Row2, so the sorted order becomes the order within each
    /// row.
    /// </summary>
    private void SetPosition()
    {
        CardsList.Sort(delegate(CardItem a, CardItem b) { return a.MyHerosMs.seat - b.MyHerosMs.seat; });
        foreach (var item in CardsList)
        {
            if (item.MyHeroSeat <= 3)
            {
                Row1.ReSort_BasePos(item.gameObject);
                item.gameObject.SetActive(true);
            }
            else
            {
                Row2.ReSort_BasePos(item.gameObject);
                item.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the commit button's text for defence mode; ChangeNormalLabel sets the battle text.
    /// </summary>
    private void ChangeDeLabel()
    {
        ChangeLabel.text = "确   定";
    }

    private void ChangeNormalLabel()
    {
        ChangeLabel.text = "进入战斗";
    }

    /// <summary>
    /// Returns true when no recorded card is Type 1, which includes an empty CardsList.
    /// </summary>
    private bool NoLeader()
    {
        for (int i = 0; i < CardsList.Count; i++)
        {
            if (CardsList[i].MyHerosMs.hero.Type == 1)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// At guide step 6 no leader is picked here; DoTeach2 then shows the set-leader guide instead.
    /// The saved "TeamLeader" seat is matched against the cards, and if no card sits on it no
    /// leader is set. Without a saved seat, the first card in CardsList is used, which is still in
    /// load order because SetPosition sorts later.
    /// </summary>
    private void SetDefaultLeader()
    {
        if (UIDataManager.Instance.localGuideStep == 6)
        {
            return;
        }

        if (CardsList.Count == 0)
        {
            return;
        }

        if (PlayerPrefs.HasKey("TeamLeader"))
        {
            var seat = PlayerPrefs.GetInt("TeamLeader");
            for (int i = 0; i < CardsList.Count; i++)
            {
                if (CardsList[i].MyHerosMs.seat == seat)
                {
                    var item = CardsList[i];
                    item.SeleceThis();
                    SetLeader(item);
                    return;
                }
            }
        }
        else
        {
            var item = CardsList[0];
            item.SeleceThis();
            SetLeader(item);
        }
    }

    private void CheckWarning()
    {
    }

    /// <summary>
    /// Empty-team path. It does what the last CheckResoure call would do, and passes true so the
    /// aid card reports through CheckAidHerosResOhterIsNull.
    /// </summary>
    private void Op_TeamNull()
    {
        SetSeatsEffect();
        if (Try_GetAidHero())
        {
            var info = AidHero_Get();

            if (info != null)
            {
                AidHero_Add(info, true);
            }
        }

        CalculateAllFightValue();
        IsLoadHeros = true;
    }

    /// <summary>
    /// Sums FightValue over every live card in CardItem.CList, the aid card included once it
    /// exists.
    /// </summary>
    void CalculateAllFightValue()
    {
        TeamFightValue = 0;
        foreach (var cardItem in CardItem.CList)
        {
            TeamFightValue += cardItem.FightValue;
        }

        TeamFightLabel.text = TeamFightValue.ToString();
    }

    /// <summary>
    /// Spawns one pooled card per slot that holds a real hero, skipping empty and aid slots.
    /// Leadership is added right away, before the card loads, while fight value is totalled later
    /// in CheckResoure.
    /// </summary>
    private void CreatCardItem(IEnumerable<BattleConfig> list)
    {
        
        
        foreach (var item in list)
        {
            if (item.hero == null || item.hero.Type == -1)
            {
                continue;
            }
            
            // The card is spawned at a far-off position; SetPosition later places it in a row.
            var target = Breed.Instance().Get("CardItem").Spawn(new Vector3(0 , 10000 , 0),Quaternion.Euler(Vector3.zero), null, false);
            var card = target.GetComponent<CardItem>();
            card.Setup_Load(item, this);
            LeaderShipSet_Add(item);
        }
    }

    /// <summary>
    /// Builds the aid hero's captain-skill text in the same way as SetLeader. SkillCaptain must not
    /// be null here, because there is no null check.
    /// </summary>
    private void SetAidLabel(BattleConfig info)
    {
        var key = info.hero.Name + "的统帅计";
        var values = info.hero.SkillCaptain.LevelData[info.hero.SkillCaptain.Level].Values;

        if (Global.SkillDescDict.ContainsKey(key))
        {
            var text = Global.SkillDescDict[key];
            var result = MakeText(text, values);
            LabelAid.text = result;
            TypewriterEffectAid.enabled = false;
            TypewriterEffectAid.enabled = true;
        }
    }

    private void ClearAidLabel()
    {
        LabelAid.text = string.Empty; 
    }

    /// <summary>
    /// The leader prompt animates only for a selected card that is neither the leader (1) nor an
    /// aid card (-1).
    /// </summary>
    private void CheckLeader(CardItem card)
    {
        switch (card.MyHerosMs.hero.Type)
        {
            case 1:
                LeadAni_Close();
                break;
            case -1:
                LeadAni_Close();
                break;
            default:
                LeadAni_Open();
                break;
        }
    }


    /// <summary>
    /// Replaces the "{0}" and "{1}" placeholders with the skill values. For example, text "deal
    /// {0}% for {1}s" with values [40, 40] gives "deal 40% for 40s"; with no values the text comes
    /// back unchanged.
    /// </summary>
    private string MakeText(string text, List<int> values)
    {
        var result = string.Empty;
        switch (values.Count)
        {
            case 0:
                Debug.LogError("是0啊？");
                return text;
            case 1:
                result = text.Replace("{0}", string.Format("{0}", values[0]));
                break;
            case 2:
                var s = text.Replace("{0}", string.Format("{0}", values[0]));
                result = s.Replace("{1}", string.Format("{0}", values[1]));
                break;
        }

        return result;
    }

    /// <summary>
    /// True when any slot holds a hero; an empty list gives false.
    /// </summary>
    private bool CheckPlayerTeamHasPerson(List<BattleConfig> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].hero != null)
            {
                return true;
            }
        }


        return false;
    }

    private void PreMarkAidData()
    {
    }


    /// <summary>
    /// Changes the slots in place and returns the same list. Aid slots are emptied because the aid
    /// hero is added again through AidHero_Get each time the screen is set up.
    /// </summary>
    private List<BattleConfig> DataCorrection_PlayerCurrentTeam(List<BattleConfig> list)
    {
        foreach (var item in list)
        {
            if (item.hero == null || item.hero.Type == -1)
            {
                item.hero = null;
                item.seat = 0;
                item.subHero = null;
            }
            else
            {
                ResCount++;
            }
        }

        return list;
    }

    /// <summary>
    /// Team numbers are passed straight to UIDataManager. Number 2 is the one that defence mode
    /// reads and StoreLastTeam writes.
    /// </summary>
    private List<BattleConfig> GetStoreTeam(int teamNum)
    {
        return UIDataManager.Instance.GetBattleConfig(teamNum);
    }

    /// <summary>
    /// Activates every card in both rows after positioning.
    /// </summary>
    void Active()
    {
        foreach (var ob in Row1.List)
        {
            var card = ob.GetComponent<CardItem>();
            card.gameObject.SetActive(true);
        }

        foreach (var ob in Row2.List)
        {
            var card = ob.GetComponent<CardItem>();
            card.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Adds one card's fight value to the running total and label; TeamFightSet_Sub undoes it on
    /// removal.
    /// </summary>
    void TeamFightSet_Add(CardItem config)
    {
        TeamFightValue += config.FightValue;
        TeamFightLabel.text = TeamFightValue.ToString();
    }

    void TeamFightSet_Sub(CardItem config)
    {
        TeamFightValue -= config.FightValue;
        TeamFightLabel.text = TeamFightValue.ToString();
    }

    /// <summary>
    /// true plays the warning's type-in; false makes it disappear.
    /// </summary>
    void WarningTips(bool b = false)
    {
        if (b)
        {
            EmbatPlotWarning.Go_Type();
        }
        else
        {
            EmbatPlotWarning.Go_Disappear();
        }
    }

    /// <summary>
    /// Makes the first non-aid card in Row1, then in Row2, the leader. If neither row has one, the
    /// leader text is cleared.
    /// </summary>
    void ReSetLeader()
    {
        foreach (var item in Row1.List)
        {
            var card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }

            SetLeader(card);
            return;
            
        }

        foreach (var item in Row2.List)
        {
            var card = item.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }

            SetLeader(card);
            return;
        }

        LabelLeader.text = string.Empty;
    }

    /// <summary>
    /// Registers PreCardItem as the "CardItem" pool and preloads six instances under Bag, passing a
    /// Vector3 of ones.
    /// </summary>
    private void CreatPool()
    {
        Breed.Instance().Create("CardItem", PreCardItem);
        _cardPool = Breed.Instance().Get("CardItem");
        _cardPool.Preload(6, Bag.gameObject, new Vector3(1, 1, 1));
    }

    /// <summary>
    /// True only while no pool exists yet.
    /// </summary>
    private bool Try_CreatPool()
    {
        if (_cardPool != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Appends to Row1 unless it holds 3 cards, otherwise to Row2 unless that holds 3. For example,
    /// Row1 with 3 and Row2 with 2 puts the aid card in Row2; with both rows full it is not placed.
    /// </summary>
    void SetAidHeroPos(GameObject ob)
    {
        if (Row1.List.Count != 3)
        {
            Row1.ReSort_Add(ob);
        }
        else if (Row2.List.Count != 3)
        {
            Row2.ReSort_Add(ob);
        }
    }

    /// <summary>
    /// Total comes from the role's Leadership, and the current value restarts at 0.
    /// </summary>
    void SetRoleLeaderShip()
    {
        SetLeadShipTotal();
        SetLeadShipCurrent();
    }

    void SetLeadShipTotal()
    {
        LeadShipTotal = UIDataManager.Instance.role.RoleInfo.Leadership;
        LabelLeadshipTotal.text = LeadShipTotal.ToString();
    }

    void SetLeadShipCurrent()
    {
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LabelLeadshipCurrent.text = "0";
    }

    /// <summary>
    /// Resets counters, labels, rows and seat sprites before Setup reloads a team. It also turns
    /// the row colliders back on, which DoTeachSetLeader may have turned off.
    /// </summary>
    void Clear_AllData()
    {
        CardsList.Clear();
        ClearAidLabel();
        LabelLeader.text = string.Empty;
        DragOutTips.SetActive(false);
        Trigger_Row1.GetComponent<BoxCollider>().enabled = true;
        Trigger_Row2.GetComponent<BoxCollider>().enabled = true;
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LeadShipTotal = 0;
        ResCount = 0;
        LordResCount = 0;
        LeaderTip.SetActive(false);

        Row1.Clear();
        Row2.Clear();

        Clear_AttackMode();
        Clear_SeatEffect();

        // Walks CardItem.CList from the end, which stays correct even if Rest removes the card
        // from that list.
        for (int i = CardItem.CList.Count -1; i >= 0; i--)
        {
            CardItem.CList[i].Rest();
        }

        // The aid hero object is destroyed only when it exists, its config exists and its hero _id
        // is a key in LoadHeros.
        if (AidHeroGameObject == null)
        {
            return;
        }

        if (AidBattleConfig == null)
        {
            return;
        }

        if (LoadHeros.ContainsKey(AidBattleConfig.hero._id))
        {
            LoadHeros.Remove(AidBattleConfig.hero._id);
            Destroy(AidHeroGameObject);
        }
    }


    /// <summary>
    /// Spawns the aid card and fills the aid label. otherisnull chooses which callback the card
    /// uses once it has loaded.
    /// </summary>
    void AidHero_Add(BattleConfig config, bool otherisnull = false)
    {
        CreatSingleCard(config, otherisnull);
        SetAidLabel(config);
    }

    private void Clear_AttackMode()
    {
        foreach (var item1 in AttackModeSeatList)
        {
            item1.spriteName = "buzhenhuisedizuo";
        }
    }

    /// <summary>
    /// Sets the layer on the given object only, not its children.
    /// </summary>
    private void SetSingleLayer(GameObject target, int i)
    {
        target.layer = i;
    }

    void Clear_SeatEffect()
    {
        foreach (var item1 in SeatsEffect)
        {
            item1.SetActive(false);
        }
    }

    /// <summary>
    /// Spawns a card marked IsAidHeros. Try_GetAidHero checks that flag, so a second aid card is
    /// not added.
    /// </summary>
    void CreatSingleCard(BattleConfig config, bool ohterisnull = false)
    {
        var target = Breed.Instance().Get("CardItem")
            .Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero), null, false);
        var card =  target.GetComponent<CardItem>();
        card.SetAid();
        card.IsAidHeros = true;
        card.Setup_AidHero(config, this, ohterisnull);
    }

    /// <summary>
    /// No aid hero without UIDataManager.AidRole, or when an aid card already exists. LIMIT and
    /// INFINITI always allow one. Otherwise PVP, BOSS, and chapter 1 stages below 8 refuse; for
    /// example, NORMAL at chapter 1 stage 5 gives false and stage 8 gives true.
    /// </summary>
    bool Try_GetAidHero()
    {
        var role = UIDataManager.Instance.AidRole;
        if (role == null)
        {
            return false;
        }

        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.IsAidHeros)
            {
                return false;
            }
        }

        if (GameManager.GAMEMODE == GameManager.GameMODE.LIMIT || GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
        {
            return true;
        }

        var chapterId = UIDataManager.Instance.chapterSelected;
        var stageId = UIDataManager.Instance.sectionSelected;
        var zhiyin = GameManager.GAMEMODE == GameManager.GameMODE.BOSS;
        var pvp = GameManager.GAMEMODE == GameManager.GameMODE.PVP;

        var inGrimm = chapterId == 1 && stageId < 8;

        if (pvp || inGrimm || zhiyin)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Relation 0 sets AddFriendShip to 5 and HasAidHero; any other relation sets 10 and
    /// HasFriendHero. The role's head card is marked Type -1, which changes that HeroConfig object
    /// itself, and is wrapped with an empty sub hero.
    /// </summary>
    BattleConfig AidHero_Get()
    {
        var role = UIDataManager.Instance.AidRole;
        if (role != null)
        {
            if (role.relation == 0)
            {
                DataSource.AddFriendShip = 5;
                DataSource.HasAidHero = true;
            }
            else
            {
                DataSource.AddFriendShip = 10;
                DataSource.HasFriendHero = true;
            }

            DataSource.AidHeroRoleId = role._id;
            var headCard = role.RoleInfo.HeadCard;
            // Type -1 is the aid mark that filtering, leader, seat and save code test for.
            headCard.Type = -1;
            var info = new BattleConfig { hero = headCard, subHero = new HeroConfig() };
            return info;
        }

        return null;
    }

    /// <summary>
    /// Hides the tutorial panel Guide4; commit calls this before any other check.
    /// </summary>
    void Go_XinShouMark()
    {
        Guide4.SetActive(false);
    }

    /// <summary>
    /// Builds "seat=CardId," pairs in row order, aid cards included, and logs them. MakeNewDate
    /// uses MySystemId instead and skips aid cards.
    /// </summary>
    string GetDefauZhenList()
    {
        var s = new StringBuilder();
        foreach (var ob in Row1.List)
        {
            var card = ob.GetComponent<CardItem>();
            var st = card.MyHeroSeat.ToString() + "=" + card.MyHerosMs.hero.CardId + ",";
            s.Append(st);
        }

        foreach (var ob in Row2.List)
        {
            var card = ob.GetComponent<CardItem>();
            var st = card.MyHeroSeat.ToString() + "=" + card.MyHerosMs.hero.CardId + ",";
            s.Append(st);
        }

        Debug.LogError(s.ToString());
        return s.ToString();
    }

    /// <summary>
    /// Sets the Tip panel's alpha to the given value.
    /// </summary>
    void Value(float val)
    {
        Tip.alpha = val;
    }

    /// <summary>
    /// At guide step 4 it reruns SetOther after loading, so the guide root is shown again.
    /// </summary>
    void DoTeach1()
    {
        var step = UIDataManager.Instance.localGuideStep;
        if (step != 4)
        {
            return;
        }

        SetOther();
    }

    
    
    /// <summary>
    /// Shows Guide1 when any live card's MyHeroId is "10508", and Guide3 otherwise.
    /// </summary>
    public void TeachDrag()
    {
        DoTeachBuZhen();
        var hasHuangYueYin = false;
        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.MyHeroId == "10508")
            {
                hasHuangYueYin = true;
                break;
            }
        }
        
        if (hasHuangYueYin)
        {
            DoDrag_HuangYueYin();
        }
        else
        {
            DoDrag_NoHuangYueYin();
             
        }
    }
    /// <summary>
    /// At guide step 6 it locks dragging and row clicks, then shows Guide5 or Guide6 using the same
    /// "10508" check as TeachDrag.
    /// </summary>
    void DoTeach2()
    {
        var step = UIDataManager.Instance.localGuideStep;
        if (step != 6)
        {
            return;
        }
        DoTeachSetLeader();
        var hasHuangYueYin = false;
        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.MyHeroId == "10508")
            {
                hasHuangYueYin = true;
                break;
            }
        }
        
        if (hasHuangYueYin)
        {
            DoSetLeader_HuangYueYin();
        }
        else
        {
            DoSetLeader_NoHuangYueYin();
             
        }
    }

    void DoDrag_NoHuangYueYin()
    {
        Guide3.SetActive(true);
    }
    
    void DoDrag_HuangYueYin()
    {
        Guide1.SetActive(true);
    }

    void DoTeachBuZhen()
    {
    }

    void ResetLimitTeachDrag()
    {
    }

    void ResetLimitTeachSetLeader()
    {
    }

    /// <summary>
    /// Keeps only heroes whose CardId is in the fixed list and puts every kept hero on seat 1. Each
    /// dropped hero lowers ResCount, so the load count still matches the cards spawned; for
    /// example, a team holding "40501" and one other id goes from ResCount 2 to 1.
    /// </summary>
    void SureHasOneHero(List<BattleConfig> list)
    {
        List<string> ids = new List<string>() { "40501", "30508", "20507", "10508" };
        
        foreach (var item in list)
        {
            if (item.hero == null)
            {
                continue;
            }

            
            if (ids.Contains(item.hero.CardId) == false)
            {
                item.hero = null;
                item.seat = 0;
                item.subHero = null;
                ResCount -= 1;
            }
            else
            {
                item.seat = 1;
            }
        }
    }

    /// <summary>
    /// Turns off MyDragDrop on every card and the row trigger colliders. Clear_AllData turns the
    /// colliders back on at the next Setup.
    /// </summary>
    void DoTeachSetLeader()
    {
        foreach (var cardItem in CardItem.CList)
        {
            cardItem.GetComponent<MyDragDrop>().enabled = false;
        }
        
        Trigger_Row1.GetComponent<BoxCollider>().enabled = false;
        Trigger_Row2.GetComponent<BoxCollider>().enabled = false;
    }

    void DoSetLeader_HuangYueYin()
    {
        Guide5.SetActive(true);
        Guide6.SetActive(false);
    }

    void DoSetLeader_NoHuangYueYin()
    {
        Guide5.SetActive(false);
        Guide6.SetActive(true);
    }

    /// <summary>
    /// Moves the drag tutorial on by hiding Guide1 and Guide3 and showing Guide4.
    /// </summary>
    public void AutoSortSeat()
    {
        Guide1.SetActive(false);
        Guide3.SetActive(false);
        Guide4.SetActive(true);
    }

    /// <summary>
    /// Replaces both set-leader prompts with Guide7.
    /// </summary>
    public void TeachSelectCardSetLeader()
    {
        Guide5.SetActive(false);
        Guide6.SetActive(false);
        Guide7.SetActive(true);
    }
    
    /// <summary>
    /// Step 6 only: after a leader is set, it shows LeaderTip and moves from Guide7 to Guide4.
    /// </summary>
    public void OnFinish_SetLeader()
    {
        var step = UIDataManager.Instance.localGuideStep;
        if (step != 6)
        {
            return;
        }

        LeaderTip.SetActive(true);
        Guide7.SetActive(false);
        Guide4.SetActive(true);
    }
    

    /// <summary>
    /// Ignored while DataSource.newguide is set. Otherwise it sends "OPEN_CARD_DETAIL" with the
    /// selected card's HeroConfig.
    /// </summary>
    private void OnClick_ShowHeroDes(GameObject ob)
    {

        if (DataSource.newguide)
        {
            return;
        }
        
        Guide.SetActive(false);
        if (CurrentCard != null)
        {
            
            var config = CurrentCard.GetComponent<CardItem>().MyHerosMs.hero;
            Facade.Instance.SendNotification("OPEN_CARD_DETAIL", config);
        }
    }

    /// <summary>
    /// An aid card (Type -1) cannot become leader; the click is ignored.
    /// </summary>
    private void OnClick_SetLeader(GameObject ob)
    {
        if (CurrentCard != null)
        {
            var card = CurrentCard.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
            {
                return;
            }
            
            SetLeader(card);
        }
    }

    /// <summary>
    /// A full row (3 cards) ignores the click, and 5 non-aid heroes across both rows shows the
    /// over-count hint. Otherwise it remembers Row1 as the target and opens the bag;
    /// OnClick_ShowBag_Row2 does the same for Row2.
    /// </summary>
    private void OnClick_ShowBag_Row1(GameObject ob)
    {
        Guide.SetActive(false);
        if (Row1.List.Count >= 3)
        {
            return;
        }

        if (Heros_IsFull())
        {
            Hint_OverPerson();
            return;
        }
        CurrentRow = Row1;
        ShowBag();
    }

    private void OnClick_ShowBag_Row2(GameObject ob)
    {
        Guide.SetActive(false);
        if (Row2.List.Count >= 3)
        {
            return;
        }
        if (Heros_IsFull())
        {
            Hint_OverPerson();
            return;
        }
        CurrentRow = Row2;
        ShowBag();
        
    }

    /// <summary>
    /// Defence mode uploads the formation and skips the battle checks. The battle path requires a
    /// loaded team, a loaded aid card if one was taken, at least 4 free bag slots, a leadership
    /// total above 0 and no commit in progress. It then saves the team and starts the battle for
    /// the current GAMEMODE; any mode without a case throws.
    /// </summary>
    private void OnClick_Commit(GameObject ob)
    {
        Go_XinShouMark();
        if (NeedWait)
        {
            return;
        }

        if (IsDefence)
        {
            HasCommit = true;
            
            // An empty defence formation is not uploaded; the screen closes and the challenge view
            // opens.
            if (TryStoreTeam() == false)
            {
                gameObject.SetActive(false);
                Facade.Instance.SendNotification("OPEN_CHALLENGE");
                return;
            }
            
            StoreLastTeam();
            var defenceStr = MakeNewDate();
            int leaderSeat = GetLeaderSeat();
            // On success the screen closes and the challenge view reopens. On error the screen
            // stays open, commit is unlocked and a network hint is shown.
            Cmds1.SetDefaultZhen(defenceStr, leaderSeat, delegate(ZhenConfig callback)
            {
                gameObject.SetActive(false);
                HasCommit = false;
                IsDefence = false;
                Facade.Instance.SendNotification("OPEN_CHALLENGE");
            }, delegate(string error)
            {
                HasCommit = false;
                Hint_ServerError();
            });
            return;
        }

        
        if (IsLoadHeros == false)
        {
            return;
        }

        if (DataSource.HasAidHero && AidHeroHasLoad == false)
        {
            
            return;
        }

        Guide.SetActive(false);

        if (Bag_IsLow())
        {
            Hint_BagIsLow();
            return;
        }

        // A leadership total of 0 is taken to mean no hero is placed.
        if (Heros_IsNull())
        {
            Hint_NoneHeros();
            return;
        }

        if (HasCommit)
        {
            return;
        }

        HasCommit = true;
        StoreLastTeam();
        IsDefence = false;
        var list = GetStoreTeam(2);

        var str = MakeNewDate();
        // When stored team 2 has no hero, the current formation is uploaded as the default
        // formation with leader seat 1, and errors are only logged.
        if (CheckPlayerTeamHasPerson(list) == false)
        {
            Cmds1.SetDefaultZhen(str, 1, delegate(ZhenConfig callback) {}, delegate(string error) {Debug.LogError("没有存好默认阵型");});
        }
        
        switch (GameManager.GAMEMODE)
        {
            case GameManager.GameMODE.NORMAL:
                Mode_Normal();
                break;
            case GameManager.GameMODE.PVP:
                Mode_Pvp();
                break;
            case GameManager.GameMODE.INFINITI:
                Mode_Infiniti();
                break;
            case GameManager.GameMODE.LIMIT:
                Mode_Limit();
                break;
            case GameManager.GameMODE.REVENGE:
                Mode_Revenge();
                break;
            case GameManager.GameMODE.BOSS:
                Mode_Boss();
                break;
            case GameManager.GameMODE.SHOWGAME:
                Mode_ShowGame();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// True when either row holds a card, the aid card included.
    /// </summary>
    bool TryStoreTeam()
    {
        var count = Row1.List.Count + Row2.List.Count;
        if (count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rebuilds DataSource.CurrentPlyaerTeam from both rows, aid card included, and returns
    /// "seat=MySystemId," pairs for non-aid cards only. For example, a hero on seat 1 with
    /// MySystemId 57 plus an aid card gives "1=57,".
    /// </summary>
    string MakeNewDate()
    {
        DataSource.CurrentPlyaerTeam.Clear();
        var s = new StringBuilder();
        for (int i = 0; i < Row1.List.Count; i++)
        {
            var card = Row1.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);

            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            
            var st = card.MyHeroSeat.ToString() + "=" + card.MySystemId + ",";
            s.Append(st);
        }

        for (int i = 0; i < Row2.List.Count; i++)
        {
            var card = Row2.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);
            if (card.MyHerosMs.hero.Type == -1)
            {
                continue;
            }
            
            var st = card.MyHeroSeat.ToString() + "=" + card.MySystemId + ",";
            s.Append(st);
        }

        return s.ToString();
    }

    /// <summary>
    /// Returns the seat of the first live Type 1 card, or 1 when none is found.
    /// </summary>
    int GetLeaderSeat()
    {
        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.MyHerosMs.hero.Type == 1)
            {
                return cardItem.MyHerosMs.seat;
            }
        }

        return 1;
    }

    /// <summary>
    /// Needs an enemy formation, otherwise it unlocks commit and stops. It preloads the CardIds,
    /// loads the fight scene for the selected chapter and stage, closes the screen, and then asks
    /// the server to fight. Only on a reply is the reward stored; errors are ignored.
    /// </summary>
    void Mode_Normal()
    {
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        
        SceneControl.Instance.heroList = GetResMs_Normal();
        var chapterId = UIDataManager.Instance.chapterSelected;
        var stadgeId = UIDataManager.Instance.sectionSelected;
        SceneControl.Instance.LoadFightLevel(chapterId, stadgeId);
        HasCommit = false;
        gameObject.SetActive(false);
        Cmds1.Fight(chapterId, stadgeId, delegate(string info)
        {
            DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(DataSource.RewardForShow);
        }, delegate(string error) {  });
    }

    /// <summary>
    /// Picks a scene index from 1 to 17, since Random.Range with ints excludes the upper bound. It
    /// uses Global.ChallengeRoleZhenConfig as the enemy and loads only when the player team is not
    /// empty.
    /// </summary>
    void Mode_Pvp()
    {
        SceneControl.Instance.heroList = GetResMs_Pvp();

        var index = UnityEngine.Random.Range(1, 18);
        if (DataSource.CurrentPlyaerTeam.Count > 0)
        {
            DataSource.CurrentEnemyZhen = Global.ChallengeRoleZhenConfig;
            SceneControl.Instance.LoadFightLevel(index, 1);
            HasCommit = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads level (1, 1) only when the player team and DataSource.PaTaZhenConfigs are both
    /// non-empty. Commit is unlocked either way.
    /// </summary>
    void Mode_Infiniti()
    {
        SceneControl.Instance.heroList = GetResMs_inifi();
        if (DataSource.CurrentPlyaerTeam.Count > 0 && DataSource.PaTaZhenConfigs != null && DataSource.PaTaZhenConfigs.Count != 0)
        {
            SceneControl.Instance.LoadFightLevel(1, 1);
            gameObject.SetActive(false);
        }
        HasCommit = false;
    }

    /// <summary>
    /// Fills the CardMsLoad detail panel with the card's HeroConfig and updates the leader prompt.
    /// </summary>
    void CardInfo_Load(CardItem card, bool needGridStart = true)
    {
        var info = card.MyHerosMs.hero;
        BlankCard.SetActive(false);
        
        CardMsLoad.Setup(info);

        CheckLeader(card);
    }
    
    

    /// <summary>
    /// Takes the chapter and stage from the enemy formation for the fight request, then loads a
    /// random scene index from 1 to 17 without waiting for the reply.
    /// </summary>
    void Mode_Limit()
    {
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        SceneControl.Instance.heroList = GetResMs_Limit();
        var chapterId = DataSource.CurrentEnemyZhen.Chapter;
        var stageId = DataSource.CurrentEnemyZhen.Stage;
        Cmds1.Fight(chapterId, stageId, delegate(string info)
        {
            var item = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(item);
        }, null);

        var index = UnityEngine.Random.Range(1, 18);
        SceneControl.Instance.LoadFightLevel(index, 1);
        HasCommit = false;
        gameObject.SetActive(false);
    }

    void Mode_Revenge()
    {
        var index = UnityEngine.Random.Range(1, 18);
    }

    /// <summary>
    /// Switches battleType to Boss and loads a random scene index from 1 to 17.
    /// </summary>
    void Mode_Boss()
    {
        SceneControl.Instance.heroList = GetResMs_Boss();
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        var index = UnityEngine.Random.Range(1, 18);

        SceneControl.Instance.LoadFightLevel(index, 1);
    }

    /// <summary>
    /// Starts the scale tween on the set-leader button and tints both flag sprites with the Color
    /// field.
    /// </summary>
    void LeadAni_Open()
    {
        Trigger_SetLeader.GetComponent<TweenScale>().enabled = true;
        Flag.color = Color;
        FlagFrame.color = Color;
    }

    /// <summary>
    /// Stops the tween, fixes the button scale at (1.3, 1.3, 1) and sets both flag sprites to a
    /// fixed color.
    /// </summary>
    void LeadAni_Close()
    {
        Trigger_SetLeader.GetComponent<TweenScale>().enabled = false;
        Trigger_SetLeader.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        Flag.color = new Color(255f, 255f, 255f, 1f);
        FlagFrame.color = new Color(255f, 255f, 255f, 1f);
    }

    /// <summary>
    /// Loads the fixed level (18, 1).
    /// </summary>
    void Mode_ShowGame()
    {
        SceneControl.Instance.LoadFightLevel(18, 1);
    }

    /// <summary>
    /// Collects the CardIds that SceneControl preloads: every enemy hero across all waves, then
    /// every non-null player hero. Duplicates are kept.
    /// </summary>
    List<string> GetResMs_Normal()
    {
        var ms = new List<string>();
        foreach (var waveConfig in DataSource.CurrentEnemyZhen.Waves)
        {
            ms.AddRange(waveConfig.Heros.Select(heroInfo => heroInfo.Value.Hero.CardId));
        }

        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig == null)
            {
                continue;
            }

            if (battleConfig.hero == null)
            {
                continue;
            }

            var hero = battleConfig.hero.CardId;
            ms.Add(hero);
        }

        return ms;
    }

    /// <summary>
    /// Player heroes only, skipping null slots and null heroes. GetResMs_Boss and GetResMs_inifi
    /// build the same list.
    /// </summary>
    List<string> GetResMs_Limit()
    {
        var ms = new List<string>();
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig == null)
            {
                continue;
            }

            if (battleConfig.hero == null)
            {
                continue;
            }

            var hero = battleConfig.hero.CardId;
            ms.Add(hero);
        }

        return ms;
    }

    List<string> GetResMs_Boss()
    {
        var ms = new List<string>();
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig == null)
            {
                continue;
            }

            if (battleConfig.hero == null)
            {
                
                continue;
            }

            var hero = battleConfig.hero.CardId;
            ms.Add(hero);
        }

        return ms;
    }

    List<string> GetResMs_inifi()
    {
        var ms = new List<string>();
        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig == null)
            {
                continue;
            }

            if (battleConfig.hero == null)
            {
                continue;
            }

            var hero = battleConfig.hero.CardId;
            ms.Add(hero);
        }

        return ms;
    }

    /// <summary>
    /// Same result as GetResMs_Normal: the current enemy formation's wave heroes first, then the
    /// player heroes.
    /// </summary>
    List<string> GetResMs_Pvp()
    {
        var ms = new List<string>();
        foreach (var waveConfig in DataSource.CurrentEnemyZhen.Waves)
        {
            ms.AddRange(waveConfig.Heros.Select(heroInfo => heroInfo.Value.Hero.CardId));
        }

        foreach (var battleConfig in DataSource.CurrentPlyaerTeam)
        {
            if (battleConfig == null)
            {
                continue;
            }

            if (battleConfig.hero == null)
            {
                continue;
            }

            var hero = battleConfig.hero.CardId;
            ms.Add(hero);
        }

        return ms;
    }

    /// <summary>
    /// Creates the grid item once and links its VO change to AddHeroFromBag. It then opens bag
    /// selection in SelectMajor mode with the team's CardIds excluded and hides the 3D view while
    /// the bag is open.
    /// </summary>
    private void ShowBag()
    {
        if (heroGrid == null)
        {
            heroGrid = new CardGridItem(gameObject, null);
            heroGrid.onVOChange = AddHeroFromBag;
        }

        UITool.OpenBagSelect(null, GetExitHero(), heroGrid, BagSelectMediator.Type.SelectMajor);
        
        
        
        Heros_Close();
    }

    /// <summary>
    /// The 3D view is shown again before any check, so a cancelled pick also restores it. A null
    /// source or VO, or a source that is not a CardGridItem, adds nothing. Over the leadership
    /// limit, the bag pick is cleared and a hint is shown.
    /// </summary>
    void AddHeroFromBag(BaseItem source)
    {
        Heros_Open();
        if (source == null)
        {
            return;
        }

        if (source.itemVO == null)
        {
            return;
        }

        var cardItem = source as CardGridItem;

        if (cardItem == null)
        {
            return;
        }

        var config = new BattleConfig { hero = cardItem.vo, subHero = new HeroConfig() };

        // On success the card goes into CurrentRow, the totals grow, the hero takes the first
        // empty team slot, the seat sprite is updated and the card is selected. It becomes leader
        // only if no card is leader yet.
        if (TryAddHero(config))
        {
            var item = AddHero(config);
            LeaderShipSet_Add(config);
            TeamFightSet_Add(item.GetComponent<CardItem>());
            StoreHeroInTeam(config);
            SetSeatData(config);
            SelectCard(item.GetComponent<CardItem>());
            SetLayer();
            

            if (TrySetDefaultLeader())
            {
                SetLeader(item.GetComponent<CardItem>());
            }
        }
        else
        {
            source.ResetItemVO(null);
            Hint_OverLeadership();
        }
    }

    /// <summary>
    /// True when no live card carries the leader mark, so the first hero added to a team without a
    /// leader takes the role.
    /// </summary>
    bool TrySetDefaultLeader()
    {
        foreach (var cardItem in CardItem.CList)
        {
            if (cardItem.MyHerosMs.hero.Type == 1)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Seat 0 means no seat and is skipped; otherwise the seat shows the occupied sprite and its
    /// empty-seat effect is hidden.
    /// </summary>
    void SetSeatData(BattleConfig config)
    {
        var seat = config.seat;
        if (seat == 0)
        {
            return;
        }

        AttackModeSeatList[seat].spriteName = "buzhandizuo1";
        SeatsEffect[seat].SetActive(false);
    }

    bool IsLeader(BattleConfig config)
    {
        if (config.hero.Type == 1)
        {
            return true;
        }

        return false;
    }

    bool Heros_IsNull()
    {
        if (LeadShipCurrent == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Commit needs at least 4 free bag slots. For example, MaxBag 50 with 47 items leaves 3, which
    /// counts as low.
    /// </summary>
    bool Bag_IsLow()
    {
        var max = UIDataManager.Instance.role.RoleInfo.MaxBag;
        var current = UIDataManager.Instance.role.Bag.Count;
        if ((max - current) < 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the need exceeds the current fatigue or fatigue is 0 or less; for example, need 6
    /// with 5 available gives true.
    /// </summary>
    bool HealthIsLow(int needFatigue)
    {
        var currFatigue = FatigueTimer.GetCurrFatigue();
        Debug.Log("-------- currFatigue- after e----:" + currFatigue);
        if (needFatigue > currFatigue || currFatigue <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts non-aid cards in both rows. The team is full at exactly 5, so an aid card never takes
    /// one of those five places.
    /// </summary>
    bool Heros_IsFull()
    {
        var current = 0;
        foreach (var item in Row1.List)
        {
            var config = item.GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type != -1)
            {
                current++;
            }
        }

        foreach (var item in Row2.List)
        {
            var config = item.GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type != -1)
            {
                current++;
            }
        }

        if (current == 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The hero goes into the first empty slot. If no slot is empty, it is not recorded in the
    /// team.
    /// </summary>
    void StoreHeroInTeam(BattleConfig config)
    {
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i].hero == null)
            {
                SelectCurrentTeam[i] = config;
                return;
            }
        }
    }

    /// <summary>
    /// CardIds of the placed non-aid heroes, which ShowBag passes so the bag leaves them out.
    /// </summary>
    List<string> GetExitHero()
    {
        var list = new List<string>();
        var r1 = Row1.List;
        var r2 = Row2.List;
        
        for (int i = 0; i < r1.Count; i++)
        {
            var config = r1[i].GetComponent<CardItem>().MyHerosMs;

            if (config.hero.Type == -1)
            {
                continue;
            }
            
            list.Add(config.hero.CardId);
        }
        
        for (int i = 0; i < r2.Count; i++)
        {
            var config = r2[i].GetComponent<CardItem>().MyHerosMs;

            if (config.hero.Type == -1)
            {
                continue;
            }
            
            list.Add(config.hero.CardId);
        }

        return list;
    }

    /// <summary>
    /// Reads the current and total values back from the label texts, so those must hold plain
    /// integers. For example, current 18 and total 20 reject a hero needing 3 (21 &gt; 20) and
    /// accept one needing 2 (exactly 20).
    /// </summary>
    bool TryAddHero(BattleConfig config)
    {
        var increment = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        var a = Convert.ToInt32(LabelLeadshipCurrent.text);
        var b = Convert.ToInt32(LabelLeadshipTotal.text);
        if (increment + a > b)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Turning the object off and on again makes Unity run its OnDisable and OnEnable after it is
    /// placed in the row.
    /// </summary>
    GameObject AddHero(BattleConfig config)
    {
        var item = CreatHero(config);
        CurrentRow.ReSort_BasePos(item);
        item.SetActive(false);
        item.SetActive(true);
        return item;
    }

    /// <summary>
    /// Spawns a pooled card and sets it up as a hero picked from the bag, as opposed to a stored or
    /// aid hero.
    /// </summary>
    GameObject CreatHero(BattleConfig config)
    {
       var target = Breed.Instance().Get("CardItem")
            .Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero), null, false);
        var card =  target.GetComponent<CardItem>();
        card.Setup_Selecet(config, this);
        return target;
    }

    /// <summary>
    /// Builds a fixed BattleConfig on seat 1 with aid mark Type -1, three level entries and skill
    /// data; SkillCaptain Level 2 indexes the third LevelData entry.
    /// </summary>
    private BattleConfig test()
    {
         var info = new BattleConfig
        {
            seat = 1,
            hero = new HeroConfig
            {
                CardId = "40506",
                _id = "00565",
                Name = "吕布",
                Level = 1,
                lvData = new List<HeroLevelData> { new HeroLevelData { ATK = 500, Hp_Max = 2500, Quality = 5}, new HeroLevelData{ATK = 200, Hp_Max = 100, Quality = 6}, new HeroLevelData { ATK = 100, Hp_Max = 600 , Quality = 7 }},
                Type = -1,
                Dodge = 10,
                Critical = 20,
                CriticalAdd = 200,
                SkillKill = new SkillConfig
                {
                    Name = "超临界星系破碎念动力!",
                    SkillCD = 2,
                    SkillTargetType = 1,
                    IsBeiDongSkill = 1,
                    SkillType = 4,
                    LevelData = new List<SkillData> {
                        new SkillData {Values = {300, 33}},
                        new SkillData {Values = {100,100}},
                        new SkillData {Values = {250, 200}}
                    },
                    Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData> {
                        new SkillData {Values = {50,50}},
                        new SkillData {Values = {50,50}},
                        new SkillData {Values = {50,50}}
                    }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>
                    {
                        new SkillData {Values = {40,40}},
                        new SkillData {Values = {40,40}},
                        new SkillData {Values = {40,40}}
                    }
                }
            }
        };

        return info;
    }
}
