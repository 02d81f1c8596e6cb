/*
 * Runs the card upgrade screen: a main card plus up to five material cards chosen through the bag
 * multi-select, with a three-way mode that changes both the price and the experience gained. Every
 * material change re-sums the materials' experience. SetCostMoney then prices that sum for the
 * current mode and calls UpdateAddLevelInfo, which simulates the level-ups to preview level, HP,
 * attack and the progress bar. Confirm checks max level, main card and materials, sends the
 * upgrade, plays the explosion effects, drops the used cards from the bag, merges the reply and
 * reloads the main card. Tutorial step 5 guides this screen and advances to 6 on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardUpgradeView : BaseView
{
    /// <summary>
    /// Number of material slots; InitStatic builds this many Item0, Item1… children, each with its
    /// own effect object.
    /// </summary>
    public const int metarial_MAX = 5;
    public CardItemView mainCard;
    public StringDelegate onClickBtn;        // 操作(升级，强化，进化)
    public GameObject guide;
    public GameObject guide1;
    public GameObject guide2;

    public GameObject IgnoreBox1;

    /// <summary>
    /// Levels the preview would gain; UpdateAddLevelInfo recomputes it from 0 on each preview.
    /// </summary>
    private int addLevel = 1; // 可以升的级数

    private HeroConfig mainVO;        // 选中的主卡
    private GameObject confirmBtn;
    private GameObject menuArrow;     // 模式菜单展开箭头
    private List<HeroConfig> materialVOList;
    private List<BaseItem> materialCards;

    private List<GameObject> modeBtns;
    private List<UILabel> modeLabels;
    private UILabel modeTips;
    private UILabel costCoin;
    private UILabel costGold;

    private UILabel currHp;
    private UILabel currLevel;
    private UILabel currATK;
    private UILabel nextHp;
    private UILabel nextATK;
    private UILabel addHp;
    private UILabel addATK;
    private UILabel nextLevel;
    private UILabel expLabel;
    private UILabel expAddLabel;
    private UISlider progressBar;

    /// <summary>
    /// These three lists are rebuilt together from the slots. materialID is sent to the server,
    /// materialIndex holds bag indices used to hide chosen cards from the picker, and filterIndex
    /// is scratch for that picker call.
    /// </summary>
    private List<string> materialID;
    private List<int> materialIndex;
    private List<int> filterIndex;

    // 等级升级所需经验表
    private List<int> levelUpExp;
    
    private bool menuShow;
    private string mainID;
    private int mainIndex;
    /// <summary>
    /// Raw sum of the materials' experience, before the mode's multiplier.
    /// </summary>
    private int materialTotalExp;
    /// <summary>
    /// Holds 0, 1 or 2. It is reset to 0 on each Show, sent as the request Type, and selects the
    /// cost rule.
    /// </summary>
    private int upgradeMode;
    private UIPlayTween tipsTween;
    private TweenPosition menuTween;

    public int step;

    private List<GameObject> evoluEffetGoList;
    private GameObject evoluEffCard;

    public CardUpgradeView(GameObject go):base(go)
    {
        materialIndex = new List<int>();
        filterIndex = new List<int>();
        materialID = new List<string>();
    }

    protected override void InitStatic()
    {
        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;
        guide = mTrans.Find("Guide").gameObject;
        guide1 = mTrans.Find("Guide1").gameObject;
        guide2 = mTrans.Find("Guide2").gameObject;

        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        
        menuArrow = mTrans.Find("ModeSelect/Arrow").gameObject;
        modeBtns = new List<GameObject>();
        modeLabels = new List<UILabel>();
        modeBtns.Add(mTrans.Find("ModeSelect/Btn0").gameObject);
        modeLabels.Add(modeBtns[0].transform.Find("Label").GetComponent<UILabel>());
        // upgradeMode is still 0 here, so Btn0 starts on the first mode's text.
        modeLabels[0].text = Language.UpgradeMode[upgradeMode % 3];
        modeTips = mTrans.Find("ModeSelect/Label_tips").GetComponent<UILabel>();
        tipsTween = modeTips.GetComponent<UIPlayTween>();
        tipsTween.resetOnPlay = true;
        // Btn1 and Btn2 sit inside the sliding menu and show the other two modes relative to the
        // current one.
        menuTween = mTrans.Find("ModeSelect/Panel/ModeMenu").GetComponent<TweenPosition>();
        modeBtns.Add(mTrans.Find("ModeSelect/Panel/ModeMenu/Btn1").gameObject);
        modeLabels.Add(modeBtns[1].transform.Find("Label").GetComponent<UILabel>());
        modeBtns.Add(mTrans.Find("ModeSelect/Panel/ModeMenu/Btn2").gameObject);
        modeLabels.Add(modeBtns[2].transform.Find("Label").GetComponent<UILabel>());

        mainCard = new CardItemView(mTrans.Find("Card/Main").gameObject,null);
        mainCard.onClick = OnMainCardClicked;
        mainCard.onVOChange = OnMainCardChange;
        materialCards = new List<BaseItem>();
        materialVOList = new List<HeroConfig>();

        evoluEffetGoList = new List<GameObject>();
        evoluEffCard = mTrans.Find("Card/Main/Background/evolutionEffect2").gameObject;
        // materialVOList gets one null per slot here, but UpdateMaterialInfo rebuilds it with only
        // the filled slots, so its entries don't stay tied to slot numbers.
        for (int i = 0; i < metarial_MAX; i++)
        {
            materialVOList.Add(null);

            GameObject obj = mTrans.Find("Card/Material/Item"+i+ "/StrengthenExplosion").gameObject;
            if (obj)
            {
                evoluEffetGoList.Add(obj);
            }

            // The slots are CardGridItem views. Their itemVO values are what UpdateMaterialInfo
            // reads to know which materials are chosen.
            materialCards.Add(CreateItem(mTrans.Find("Card/Material/Item"+i).gameObject, null));
            materialCards[i].onClick = OnMaterialCardClicked;
        }
        costCoin = mTrans.Find("Detail/Coin").GetComponent<UILabel>();
        costCoin.text = "0";
        costGold = mTrans.Find("Detail/Gold").GetComponent<UILabel>();
        costGold.text = "0";
        currHp = mTrans.Find("Detail/CurrLevel/HP").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/CurrLevel/ATK").GetComponent<UILabel>();
        currLevel = mTrans.Find("Detail/CurrLevel/Level").GetComponent<UILabel>();
        nextHp = mTrans.Find("Detail/NextLevel/HP").GetComponent<UILabel>();
        nextATK = mTrans.Find("Detail/NextLevel/ATK").GetComponent<UILabel>();
        addHp = mTrans.Find("Detail/NextLevel/HPadd").GetComponent<UILabel>();
        addATK = mTrans.Find("Detail/NextLevel/ATKadd").GetComponent<UILabel>();
        nextLevel = mTrans.Find("Detail/NextLevel/Level").GetComponent<UILabel>();
        expLabel = mTrans.Find("Detail/Exp/Label").GetComponent<UILabel>();
        expAddLabel = mTrans.Find("Detail/ExpAdd/Label").GetComponent<UILabel>();
        progressBar = mTrans.Find("Detail/ProgressBar").GetComponent<UISlider>();
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        CardGridItem item = new CardGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        // All four buttons share one handler that dispatches on the GameObject name, so renaming
        // Btn_Confirm or Btn0–Btn2 in the scene stops the matching case from running.
        MouseClickEvent.Get(modeBtns[0]).onClick = OnBtnClicked;
        MouseClickEvent.Get(modeBtns[1]).onClick = OnBtnClicked;
        MouseClickEvent.Get(modeBtns[2]).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch(source.name)
        {
            case "Btn_Confirm":
                UpgradeCard();
                break;
            case "Btn0":
                // Btn0 toggles the mode menu. Opening it relabels the two choices as the modes one
                // and two steps after the current one; e.g. in mode 2, Btn1 reads mode 0 and Btn2
                // reads mode 1.
                if(!menuShow)
                {
                    menuArrow.SetActive(false);
                    modeLabels[1].text = Language.UpgradeMode[(upgradeMode + 1) % 3];
                    modeLabels[2].text = Language.UpgradeMode[(upgradeMode + 2) % 3];
                    menuTween.PlayForward();
                    menuShow = true;
                }
                else
                {
                    menuArrow.SetActive(true);
                    tipsTween.Play(true);
                    menuTween.PlayReverse();
                    menuShow = false;
                    
                }
                break;
            case "Btn1":
                // Btn1 moves one mode forward, matching its label: from mode 2, (2 + 1) % 3 = 0.
                upgradeMode = (upgradeMode + 1) % 3;
                UpgradeModeChange();
                menuTween.PlayReverse();
                menuShow = false;
                menuArrow.SetActive(true);
                break;
            case "Btn2":
                upgradeMode = (upgradeMode + 2) % 3;
                UpgradeModeChange();
                menuTween.PlayReverse();
                menuShow = false;
                menuArrow.SetActive(true);
                break;
        }
    }
    private void OnMainCardClicked(BaseItem source)
    {
    }

    private void OnMainCardChange(BaseItem source)
    {

        if (source == null) return;
        // A non-HeroConfig item clears the main card. Either way the preview is redrawn from the
        // materials already chosen, so swapping the main card keeps the materials.
        mainVO = source.itemVO as HeroConfig;

        if (mainVO != null)
        {
            mainID = mainVO._id;
            mainIndex = UIDataManager.Instance.GetBagIndex(mainVO);
            HeroLevelData levelData = mainVO.lvData[mainVO.CurrQualityIndex];
            currHp.text = "生命：" + (levelData.Hp_Max + mainVO.Level * levelData.Hp_MaxDelta).ToString();
            currATK.text = "攻击：" + (levelData.ATK + mainVO.Level * levelData.ATKDelta).ToString();
            // At the current quality's max level the label reads Max instead of a number.
            currLevel.text = mainVO.Level < levelData.MaxLv ? "LV." + mainVO.Level.ToString() : "Max";
         
        }
        else
        {
            mainID = null;
            mainIndex = -1;
            currHp.text = "生命：";
            currATK.text = "攻击：";
            currLevel.text = "LV.?";
        }
        UpdateAddLevelInfo(materialTotalExp);
    }
    private void OnMaterialCardClicked(BaseItem source)
    {
        if(UIDataManager.Instance.localGuideStep == 5)
        {
            guide.SetActive(false);
            IgnoreBox1.SetActive(false);
        }
        filterIndex.Clear();
        // The picker receives bag indices to exclude: the main card and every material already in
        // a slot, so no card can fill two roles.
        if (mainIndex != -1)
        {
            filterIndex.Add(mainIndex);
        }
        if(materialIndex.Count > 0)
        {
            filterIndex.AddRange(materialIndex);
        }
        // The slot views themselves are passed in so the picker can fill them;
        // OnMaterialCardChange runs afterwards to re-read them.
        UITool.OpenBagMultiSelect(filterIndex, null,materialCards, BagSelectMediator.Type.BagUpgradeMaterial, OnMaterialCardChange);
    }
    private void OnMaterialCardChange()
    {
        materialTotalExp = UpdateMaterialInfo();
        // SetCostMoney also re-runs the level preview with the mode-adjusted experience.
        SetCostMoney();
    }

    public void ResetGuide()
    {
        guide.SetActive(false);
        guide1.SetActive(false);
        guide2.SetActive(false);
        IgnoreBox1.SetActive(false);
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ResetGuide();
            // step is the local guide step captured when the screen opens. Step 5 is this screen's
            // guide, which also shows IgnoreBox1.
            step = UIDataManager.Instance.localGuideStep;
            if (step == 5)
            {
                guide.SetActive(true);
                guide1.SetActive(false);
                guide2.SetActive(false);
                IgnoreBox1.SetActive(true);
            }
            else
            {
                guide.SetActive(false);
                guide1.SetActive(false);
                guide2.SetActive(false);
                IgnoreBox1.SetActive(false);
            }
            
            // Each opening starts from mode 0 with empty slots and hidden effects, while the main
            // card stays as it was.
            upgradeMode = 0;
            ClearMaterials();
            ResetFx();

            // The level config is read once and cached. The preview depends on it through
            // GetLevelUpExp, so it is redrawn when the config arrives.
            if (UIDataManager.Instance.levelDataConfig == null)
            {
                DataReader.ReadLevelData((data) =>
                {
                    UIDataManager.Instance.levelDataConfig = data;
                    materialTotalExp = UpdateMaterialInfo();
                    UpgradeModeChange();
                });
            }
            else
            {
                UpgradeModeChange();
            }
        }
    }

    public void Reset()
    {
        // Looks the main card up again in the bag by id, so the slot shows the bag's record after
        // the reply is merged; if the id is no longer in the bag, the slot gets null.
        mainCard.ResetItemVO(UIDataManager.Instance.role.Bag.FirstOrDefault(t => t._id == mainID));
        ClearMaterials();
        SetCostMoney();
    }

    /// <summary>
    /// Scans every slot and skips empty ones, so materials need not be contiguous. Each filled slot
    /// adds its GetMaterialCardScar value to the total.
    /// </summary>
    private int UpdateMaterialInfo()
    {
        int totalExp = 0;
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        for (int i = 0,max = materialCards.Count; i < max;i++)
        {
           HeroConfig vo = materialCards[i].itemVO as HeroConfig;
            if (vo != null)
            {
                totalExp += vo.GetMaterialCardScar();
                materialVOList.Add(vo);
                materialIndex.Add(UIDataManager.Instance.GetBagIndex(vo));
                materialID.Add(vo._id);
            }
        }
        return totalExp;
    }

    private void UpdateAddLevelInfo(int materialExp)
    {
        if(mainVO != null)
        {
            addLevel = 0;
            HeroLevelData data = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex, 0, mainVO.lvData.Count - 1)];
            // Simulates level-ups: the card's own experience plus the material experience is spent
            // one level at a time while below MaxLv and the level's cost is positive. Example:
            // level 3 with 20 Exp, 150 material Exp, costs 100 then 120. The 170 pays 100 to reach
            // level 4, 70 is left and 120 is not met, so addLevel is 1.
            int total = mainVO.Exp + materialExp;
            int baseExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, data.Quality);
            while (mainVO.Level + addLevel < data.MaxLv && total >= baseExp && baseExp > 0)
            {
                total -= baseExp;
                addLevel++;
                baseExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp((mainVO.Level + addLevel), mainVO.Level, data.MaxLv), data.Quality);
            
            }
            // This is the cost of the level reached by the simulation, used for the bar and the
            // remaining label. Continuing the example, 70/120 fills the bar to about 0.58 and 50
            // Exp remain.
            baseExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + addLevel, mainVO.Level, data.MaxLv), data.Quality);

            // HP and attack use the current quality's data at the projected level; each gain is
            // levels gained × per-level delta.
            int level = Mathf.Clamp(mainVO.Level + addLevel, mainVO.Level, data.MaxLv);
            nextHp.text = "生命：" + (data.Hp_Max + level * data.Hp_MaxDelta).ToString();
            addHp.text = "(↑" + ((level - mainVO.Level) * data.Hp_MaxDelta) + ")";
            nextATK.text = "攻击：" + (data.ATK + level * data.ATKDelta).ToString();
            addATK.text = "(↑" + ((level - mainVO.Level) * data.ATKDelta) + ")";
            nextLevel.text = level < data.MaxLv ? "LV." + level.ToString() : "Max";

            progressBar.value = (float)total / (float)baseExp;
            expLabel.text = (baseExp - total).ToString() + "  Exp";
            expAddLabel.text = "+ " + materialExp + "Exp";
        }
        else
        {
            nextHp.text = "生命：";
            nextATK.text = "攻击：";
            nextLevel.text = "LV.?";
            progressBar.value = 0;
            expLabel.text = "  Exp";
        }
    }

    private void ClearMaterials()
    {
        for (int i = 0, max = materialCards.Count; i < max; i++)
        {
            materialCards[i].ResetItemVO(null);
        }
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        materialTotalExp = 0;
    }

    private void UpgradeModeChange()
    {
        SetCostMoney();
        tipsTween.Play(true);
    }

    private void SetCostMoney()
    {
        modeLabels[0].text = Language.UpgradeMode[upgradeMode % 3];
        modeTips.text = Language.UpgradeModeDetail[upgradeMode % 3];
        switch (upgradeMode)
        {
            case 0:
                // Mode 0 costs coins equal to the material experience. Mode 1 costs twice that for
                // the same experience. Mode 2 costs a flat 20 gold and gives experience × 1.5
                // rounded down, e.g. 150 becomes 225.
                costCoin.text = (materialTotalExp).ToString();
                costGold.text = "0";
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 1:
                costCoin.text = (materialTotalExp * 2).ToString();
                costGold.text = "0";
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 2:
                costCoin.text = "0";
                costGold.text = "20";
                UpdateAddLevelInfo(Mathf.FloorToInt(materialTotalExp * 1.5f));
                break;
        }
    }

    private void UpgradeCard()
    {
        // The max-level check runs only when a main card exists; a missing main card is caught by
        // the empty mainID check next.
        if (mainVO != null && mainVO.Level >= mainVO.lvData[mainVO.CurrQualityIndex].MaxLv)
        {
            UITool.ShowFloatMsg("已达等级上限");
            return;
        }
        if (string.IsNullOrEmpty(mainID))
        {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }
        if (materialID.Count <= 0)
        {
            UITool.ShowFloatMsg(string.Format("请选择{0}的材料卡", "强化"));
            return;
        }

        UITool.ShowLoading(true, true);
        // Type carries upgradeMode, the same mode used to price the preview.
        Cmds1.UpgradeCard(new UseCards1() { Type = upgradeMode, MajorCard = mainID, MaterialCards = materialID }, (data) =>
        {
            // PlayFx must run before Reset, because it reads which slots still hold cards and
            // Reset empties them.
            PlayFx();
            UITool.ShowLoading(false, true);
            // The used materials are removed from the local bag before the reply is merged.
            for (int i = 0,max = materialVOList.Count; i < max; i++)
            {
                UIDataManager.Instance.role.Bag.Remove(materialVOList[i]);
            }
            UIDataManager.Instance.AddRewardData(data, true);
            Reset();
            // At tutorial step 5 the pointer moves to the next guide, the local step becomes 6 and
            // the step is saved to the server.
            if(UIDataManager.Instance.localGuideStep == 5)
            {
                guide.SetActive(false);
                guide2.SetActive(false);
                guide1.SetActive(true);
                IgnoreBox1.SetActive(false);
                UIDataManager.Instance.localGuideStep = 6;
                Cmds1.SetTutorialStep(6, (step) =>
                {
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
                }, null);
            } 
        }, null);
    }
    //播放特效
    private void PlayFx()
    {
        // Lights the effect of each filled slot by slot number, so evoluEffetGoList must hold one
        // entry per slot in the same order. The main card's effect is turned on every time.
        for (int i = materialCards.Count - 1; i >= 0; i--) 
        {
            if (materialCards[i].itemVO != null && evoluEffetGoList[i])
            {
                evoluEffetGoList[i].SetActive(true);
            }
        }
        evoluEffCard.SetActive(true);
    }

    //重置特效
    private void ResetFx()
    {
        // Hides every slot effect and the main card effect left on by the last PlayFx.
        for (int i = 0,max = evoluEffetGoList.Count; i < max; i++)
        {
            GameObject go = evoluEffetGoList[i];
            if (go.activeSelf) 
            {
                go.SetActive(false);
            }
        }
        if(evoluEffCard.activeSelf)
        {
            evoluEffCard.SetActive(false);
        }
    }
}
