/*
 * Runs the hero-card picker. A caller sets sourceType, targetItem or targetItemList and an
 * optional selectCallback, then calls SetFilter. SetFilter copies the role's bag into data, drops
 * the cards the mode hides and marks filtered cards as used. Open sorts a copy of data into the
 * view and, in multi mode, preselects the cards already in the target slots. Clicks write picks
 * back through ResetItemVO. Close clears the marks left on the shared HeroConfig objects before
 * firing selectCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System;

/// <summary>
/// 武将选择
/// </summary>
public class BagSelectMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "BagSelectMediator";

    public static readonly BagSelectMediator Instance = new BagSelectMediator();

    // 筛选方式
    public enum Type
    {
        HeadCard,           // 看筛选id
        BagEvolve,          // 看筛选id
        BagUpgradeMain,     // 看筛选id
        BagUpgradeMaterial, // 看筛选id
        SelectMajor,        // 强制使用领导力|已使用
    }

    //外部触发时，传参
    public Type sourceType;
    /// <summary>
    /// Slots for multi mode: its Count caps the selection, GetSelectList preselects their cards,
    /// and Btn_Confirm fills them in order; in single mode only the BagUpgradeMaterial used-card
    /// path reads it.
    /// </summary>
    public List<BaseItem> targetItemList;
    /// <summary>
    /// Slot that receives a single pick; cancelling in single mode sends it null through
    /// onVOChange.
    /// </summary>
    public BaseItem targetItem;
    public VoidDelegate selectCallback;

    private GameObject IgnoreBox;
    private GameObject IgnoreBox1;
    private GameObject IgnoreBox2;
    public int step;

    /// <summary>
    /// Hides all three overlays, then shows IgnoreBox at guide step 4 or IgnoreBox1 at step 5;
    /// other steps leave all hidden, and IgnoreBox2 is only shown from OnClickItem.
    /// </summary>
    public void NewGuide()
    {
        IgnoreBox.SetActive(false);
        IgnoreBox1.SetActive(false);
        IgnoreBox2.SetActive(false);
        step = UIDataManager.Instance.localGuideStep;

        if (step == 4)
        {
            IgnoreBox.SetActive(true);
        }
        else if (step == 5)
        {
            IgnoreBox1.SetActive(true);
        }
        else
        {
            IgnoreBox.SetActive(false);
            IgnoreBox1.SetActive(false);
            IgnoreBox2.SetActive(false);
        }
    }

    private BagSelectView view;
    private List<HeroConfig> data;
    private List<HeroConfig> _data;
    private List<HeroConfig> selectList;        // runtime 单选/多选武将
    /// <summary>
    /// Cards SetFilter marked as used, kept so Close can clear their tips and flags.
    /// </summary>
    private List<HeroConfig> filterList;

    private List<int> filterIndex;            // runtime 按背包位置筛选
    private List<string> filterCardId;            // runtime 按卡牌id筛选

    private bool isMulti;                       // runtime 是否单选/多选

    public BagSelectMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_BAG_SELECT";
        _uiLayer = UIManager.Layer.Fourth;
        data = new List<HeroConfig>();
        _data = new List<HeroConfig>();
        selectList = new List<HeroConfig>();
        filterList = new List<HeroConfig>();
    }

    /// <summary>
    /// Must run before the panel opens, since Open sorts whatever data holds; a sourceType with no
    /// case, such as BagEvolve, keeps the whole bag with its marks untouched.
    /// </summary>
    public void SetFilter(List<int> filterIndex, List<string> filterCardId, bool isMulti = false)
    {
        this.filterIndex = filterIndex;
        this.filterCardId = filterCardId;
        this.isMulti = isMulti;

        filterList.Clear();
        data.Clear();
        data.AddRange(UIDataManager.Instance.role.Bag);

        switch (sourceType)
        {
            case Type.HeadCard:
                // Switch sections share one scope, so this variable serves every case below.
                HeroConfig item;
                for (int i = 0; i < data.Count; i++)
                {
                    item = data[i];

                    // 不显示君主
                    if (item.lvData[item.CurrQualityIndex].Leadership > 900)
                    {
                        // Removing at i shifts the next card into slot i, so i steps back; with
                        // five cards, removing index 2 sets i to 1 and the increment revisits
                        // index 2.
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // 过滤
                    if (FilterFun(item))
                    {
                        // Matched cards stay listed but marked used; unmatched ones are cleared,
                        // since these shared objects may keep marks from an earlier open.
                        item.tips = "使用中";
                        item.isUsed = true;
                        filterList.Add(item);
                        continue;
                    }

                    item.tips = string.Empty;
                    item.isUsed = false;
                }
                break;

            case Type.BagUpgradeMaterial:
                // Drops locked cards, team members, the card at bag index filterIndex[0] and the
                // role's head card, so filterIndex needs at least one entry here.
                List<HeroConfig> team = UIDataManager.Instance.GetTeamCard();
                for (int i = 0; i < data.Count; i++)
                {
                    item = data[i];

                    // 不显示上锁，在队伍里的，头像卡，强化武将
                    if (item.Locked || team.Contains(item)
                        || UIDataManager.Instance.GetBagIndex(item) == filterIndex[0]
                        || UIDataManager.Instance.role.RoleInfo.HeadCard != null && item._id == UIDataManager.Instance.role.RoleInfo.HeadCard._id)
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // 过滤
                    if (FilterFun(item))
                    {
                        item.tips = "已选";
                        item.isUsed = true;
                        filterList.Add(item);
                        continue;
                    }

                    item.tips = string.Empty;
                    item.isUsed = false;
                }
                break;

            case Type.BagUpgradeMain:
                for (int i = 0; i < data.Count; i++)
                {
                    item = data[i];

                    // 强化武将
                    if (UIDataManager.Instance.GetBagIndex(item) == filterIndex[0])
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    if (FilterFun(item))
                    {
                        item.tips = "已选";
                        item.isUsed = true;
                        filterList.Add(item);
                        continue;
                    }

                    item.tips = string.Empty;
                    item.isUsed = false;
                }
                break;

            case Type.SelectMajor:
                for (int i = 0; i < data.Count; i++)
                {
                    item = data[i];

                    // 不显示君主
                    if (item.lvData[item.CurrQualityIndex].Leadership > 900)
                    {
                        data.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // Close sets this back to 0 for every card in data.
                    item.defaultTextType = 1;
                    if (FilterFun(item))
                    {
                        item.tips = "使用中";
                        item.isUsed = true;
                        filterList.Add(item);
                        continue;
                    }

                    item.tips = string.Empty;
                    item.isUsed = false;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// True when the card's bag index equals any filterIndex entry or its CardId equals any
    /// filterCardId entry; a null list is skipped, so with both null nothing matches.
    /// </summary>
    private bool FilterFun(HeroConfig o)
    {
        if (filterIndex != null)
        {
            for (int j = 0; j < filterIndex.Count; j++)
            {
                if (filterIndex[j] == UIDataManager.Instance.GetBagIndex(o))
                {
                    return true;
                }
            }
        }

        if (filterCardId != null)
        {
            for (int j = 0; j < filterCardId.Count; j++)
            {
                if (o.CardId == filterCardId[j])
                {
                    return true;
                }
            }
        }

        return false;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("OPEN_BAG_SELECT");
        list.Add("CLOSE_BAG_SELECT");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_BAG_SELECT":
                OpenView();
                break;

            case "CLOSE_BAG_SELECT":
                CloseView();
                break;

            default:
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("BagSelect", UITool.PanelType.Center);
        IgnoreBox = go.transform.Find("IgnoreBox").gameObject;
        IgnoreBox1 = go.transform.Find("IgnoreBox1").gameObject;
        IgnoreBox2 = go.transform.Find("IgnoreBox2").gameObject;
        baseView = view = new BagSelectView(go);
        recordLast = false;

        base.Init();
    }

    protected override void Open()
    {
        NewGuide();
        if (sourceType == Type.SelectMajor)
        {
            HeroCardSort(HeroCardSortType.Leader);
        }
        else
        {
            HeroCardSort(HeroCardSortType.CollectTime);
        }

        view.titleLabel.text = (int)sourceType == (int)Type.HeadCard ? "援助武将" : "选择武将";

        view.isMulti = isMulti;
        if (isMulti)
        {
            // The cap equals the slot count, e.g. four slots allow four picks, and cards already
            // in slots count toward it.
            view.multiModeView.countMax = targetItemList.Count;

            GetSelectList();
            view.multiModeView.ResetMulti(selectList);
        }

        base.Open();
    }

    /// <summary>
    /// Clears marks before selectCallback runs, so the callback sees cards without picker tips;
    /// filterList holds what SetFilter marked and ClearSelect resets the multi selection.
    /// </summary>
    protected override void Close()
    {
        // 清除君主文字
        if (sourceType == Type.SelectMajor)
        {
            for (int i = 0, count = data.Count; i < count; i++)
            {
                data[i].defaultTextType = 0;
            }
        }

        // 清除筛选结果标识
        if (isMulti) view.multiModeView.ClearSelect();
        for (int i = 0, count = filterList.Count; i < count; i++)
        {
            HeroConfig o = filterList[i];
            o.tips = string.Empty;
            o.isUsed = false;
            o.isSelected = false;
        }

        if (selectCallback != null)
        {
            selectCallback();
        }

        base.Close();
    }

    /// <summary>
    /// Marks each HeroConfig already in a target slot as picked; null or non-HeroConfig slots are
    /// skipped, so selectList can be shorter than targetItemList.
    /// </summary>
    private void GetSelectList()
    {
        selectList.Clear();

        for (int i = 0, count = targetItemList.Count; i < count; i++)
        {
            HeroConfig item = targetItemList[i].itemVO as HeroConfig;
            if (item != null)
            {
                item.tips = "已选";
                item.isUsed = true;
                item.isSelected = true;
                selectList.Add(item);
            }
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.clipView.onClickItem = OnClickItem;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
            case "Mask":
                if (!isMulti && targetItem.onVOChange != null)
                {
                    targetItem.onVOChange(null);
                }
                Close();
                break;

            case "Btn_Filter":
                PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort);
                break;

            case "Btn_Confirm":
                // Fills slots in pick order and nulls the rest: three slots with two picks fill
                // slots 0 and 1 and clear slot 2. Marks are cleared first so cards don't keep the
                // picker tip.
                int selectCount = view.multiModeView.selectList.Count;
                for (int i = 0, count = targetItemList.Count; i < count; i++)
                {
                    HeroConfig nItem = null;
                    if (i < selectCount)
                    {
                        nItem = view.multiModeView.selectList[i];
                        nItem.tips = string.Empty;
                        nItem.isSelected = false;
                        nItem.isUsed = false;
                    }
                    targetItemList[i].ResetItemVO(nItem);
                }
                Close();

                int r = UIDataManager.Instance.localGuideStep;
                if (r == 5)
                {
                    ForgeMediator.Instance.view.upgradeView.guide2.SetActive(true);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Guide step 4 calls TeachDrag on the scene's Embattle object, and step 5 swaps IgnoreBox1 for
    /// IgnoreBox2, before the click is handled.
    /// </summary>
    private void OnClickItem(BaseItem source)
    {
        if (UIDataManager.Instance.localGuideStep == 4)
        {
            UiEmbattle r = GameObject.Find("Embattle").GetComponent<UiEmbattle>();
            r.TeachDrag();
        }
        if (UIDataManager.Instance.localGuideStep == 5)
        {
            IgnoreBox1.SetActive(false);
            IgnoreBox2.SetActive(true);
        }

        HeroConfig r_item = source.itemVO as HeroConfig;
        if (isMulti)
        {
            if (view.multiModeView.selectList.Contains(r_item))
            {
                r_item.isSelected = false;
                r_item.tips = string.Empty;
                r_item.isUsed = false;
                source.ResetItemVO(r_item);
                view.multiModeView.selectList.Remove(r_item);
            }
            else
            {
                if (view.multiModeView.selectList.Count < view.multiModeView.countMax)
                {
                    r_item.isSelected = true;
                    r_item.tips = "已选";
                    r_item.isUsed = true;
                    source.ResetItemVO(r_item);
                    view.multiModeView.selectList.Add(r_item);

                    // A card of quality 5 or more still gets picked but shows a warning.
                    int r_quality = r_item.lvData[r_item.CurrQualityIndex].Quality;
                    if (r_quality >= 5) UITool.ShowFloatMsg("您选择了一张品级为三星以上的卡");
                }
                else
                {
                    // At the cap the toggle is forced off and the method returns before
                    // UpdateCount.
                    source.toggleValue = false;
                    UITool.ShowFloatMsg("已达多选上限");
                    return;
                }
            }
            view.multiModeView.UpdateCount();
        }
        else
        {
            // A used card can only be acted on in BagUpgradeMaterial, where the click empties the
            // first slot holding it and closes; elsewhere the click is ignored and the panel stays
            // open.
            if (r_item != null && r_item.isUsed)
            {
                if (sourceType != Type.BagUpgradeMaterial) return;

                // 一张副卡只能使用一次
                for (int i = 0, count = targetItemList.Count; i < count; i++)
                {
                    if (r_item == targetItemList[i].itemVO as HeroConfig)
                    {
                        targetItemList[i].ResetItemVO(null);
                        break;
                    }
                }
            }
            else
            {
                if (sourceType == Type.SelectMajor)
                {
                    // Refuses the pick when its leadership plus DataSource.LeaderValueCurrent
                    // exceeds the role's, e.g. 30 + 80 against 100 is refused, 30 + 70 allowed.
                    if (r_item.lvData[r_item.CurrQualityIndex].Leadership + DataSource.LeaderValueCurrent
                         > UIDataManager.Instance.role.RoleInfo.Leadership)
                    {
                        UITool.ShowFloatMsg("领导力不足");
                        return;
                    }
                }
                targetItem.ResetItemVO(r_item);
            }
            Close();
        }
    }

    /// <summary>
    /// Sorts a fresh copy so data keeps bag order, then hands it to the view; also the sort popup's
    /// callback.
    /// </summary>
    private void HeroCardSort(HeroCardSortType type)
    {
        _data.Clear();
        _data.AddRange(data);

        DataSort.SortHeroCard(_data, type);

        view.dataSource = _data;
    }
}
