/*
 * Mediates a fragment-picking panel that fills the item which asked for it. SetFilter copies the
 * role's fragment list and marks as used each fragment whose _id is in the filter list. On an open
 * notification the mediator keeps the requesting BaseItem and builds the panel, and the grid shows
 * the fragments sorted by collect time after one leading empty slot. Clicking a fragment that is
 * not marked copies its data into the requesting item and closes the panel. Closing clears the
 * used marks again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class DebrisSelectMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "DebrisSelectMediator";

    public static readonly DebrisSelectMediator Instance = new DebrisSelectMediator();

    //数据源
    public Type sourceType;
    private DebrisSelectView view;
    //所有碎片列表
    private List<FragmentConfig> data;
    /// <summary>
    /// Working copy that gets sorted, so data keeps the role's order between sorts.
    /// </summary>
    private List<FragmentConfig> _data;
    private List<string> filterGuid;
    private BaseItem targetItem;
    public DebrisSelectMediator() : base(MEDIATOR_NAME)
        {
        mNotify = "OPEN_DEBRIS_SELECT";
        _uiLayer = UIManager.Layer.Fourth;
        data = new List<FragmentConfig>();
        _data = new List<FragmentConfig>();
    }

    //设置过滤数组
    public void SetFilter(List<string> filterGuid)
    {
        this.filterGuid = filterGuid;
        data.Clear();
        data.AddRange(UIDataManager.Instance.role.Fragments);
        for (int i = 0; i < data.Count; i++)
        {
            // FragmentConfig must be a class for this indexer assignment to compile, so the mark
            // lands on the objects shared with the role's list and stays there until Close resets
            // it.
            data[i].isUsed = FilterFun(data[i]);
        }
    }


    /// <summary>
    /// Linear scan that returns true when o._id equals any filter entry; with a null filter no
    /// fragment is marked.
    /// </summary>
    private bool FilterFun(FragmentConfig o)
    {
        if (filterGuid != null)
        {
            for (int i = 0; i < filterGuid.Count; i++)
            {
                if (o._id == filterGuid[i])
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
        list.Add("OPEN_DEBRIS_SELECT");
        list.Add("CLOSE_DEBRIS_SELECT");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_DEBRIS_SELECT":
                lastNotify = notification.Type;
                // A body that is not a BaseItem leaves targetItem null.
                targetItem = notification.Body as BaseItem;
                OpenView();
                break;
            case "CLOSE_DEBRIS_SELECT":
                CloseView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("DebrisSelect", UITool.PanelType.Center);
        baseView = view = new DebrisSelectView(go);
        base.Init();
        // Fills the grid as soon as the view is built.
        Update();
    }


    protected override void Update()
    {
        DebrisCardSort(DebrisCardSortType.CollectTime);
    }

    protected override void Close()
    {//关闭时清空占用
        base.Close();
        // Only fragments in data are reset; if SetFilter was never called, data is empty and
        // nothing changes.
        for (int i = 0; i < data.Count; i++)
        {
            data[i].isUsed = false;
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
                Close();
                break;
            case "Btn_Filter":

                break;
            case "Btn_Confirm":

                break;
        }
    }

    private FragmentConfig tDebrisVO;
    private void OnClickItem(BaseItem item)
    {
        tDebrisVO = item.itemVO as FragmentConfig;
        // A null entry, such as the leading empty slot, passes this check and is still copied into
        // targetItem.
        if (tDebrisVO != null && tDebrisVO.isUsed) return;
        //复制数据
        targetItem.ResetItemVO(item.itemVO);
        Close();
    }

    private void DebrisCardSort(DebrisCardSortType type)
    {
        _data.Clear();
        _data.AddRange(data);
        DataSort.SortDebrisCard(_data, type);
        tData.Clear();
        //添加request
        tData.Add(null);
        tData.AddRange(_data);
        view.clipView.ResetAllItem<FragmentConfig>(tData);
    }
    private List<FragmentConfig> tData = new List<FragmentConfig>();
    public enum Type
    {
        SkillUpgrade,
        Debris,
    }
}
