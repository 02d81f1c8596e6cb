/*
 * Lists helper players in a single-column ClipView with AidPlayerItem rows. On show it asks the
 * server for the helper map when none is cached, when refresh is set, or when the cached data is
 * over 30 minutes old by the estimated server clock. Otherwise it shows the existing rows. Friends
 * (key 1) are marked and listed before strangers (key 0).
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AidSelectView : BasePanel
{
    public bool refresh;
    public GameObject guide;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    /// <summary>
    /// Reused buffer, cleared and refilled on each rebuild from helperDic.
    /// </summary>
    private List<Role> helpList = new List<Role>();
    private GameObject confirmBtn;
    private GameObject closeBtn;
    private Dictionary<int, List<Role>> helperDic;
    private DateTime dataServerTime;

    #region 构造和初始化
    public AidSelectView(GameObject go)
        : base(go)
    { }


    protected override void InitStatic()
    {
        guide = mTrans.Find("Guide").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        // One item per line, so each helper takes a full row.
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        AidPlayerItem item = new AidPlayerItem(itemGO, itemVO);
        return item;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        // Any button click hides the guide object before the name is forwarded.
        guide.SetActive(false);
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    } 
    #endregion

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // The list stays hidden until it is decided whether the cached rows can be shown or
            // new data must be fetched first.
            clipView.Show(false);
            if (helperDic == null || refresh)
            {
                GetHelperDic();
            }
            else
            {
                // Shifts the current UTC ticks by the stored local and server tick values to
                // estimate the server's current time.
                DateTime currentTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                TimeSpan span = currentTime - dataServerTime;
                // Data older than 30 minutes is fetched again; otherwise the rows built by the
                // last fetch are shown again unchanged.
                if (span.TotalMinutes > 30)
                {
                    GetHelperDic();
                }
                else
                {
                    clipView.Show(true);
                }
            }
        }
    }
    private void GetHelperDic()
    {
        UITool.ShowLoading(true, true);
        Cmds1.GetHelperList(delegate(Dictionary<int, List<Role>> data)
        {
            UITool.ShowLoading(false, true);
            helperDic = data;
            // Stamps the data with the server ticks at the time of the reply, which the 30-minute
            // age check compares against.
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            GetHelpList();
            clipView.ResetAllItem<Role>(helpList);
            clipView.Show(true);
            if (refresh)
            {
                // Clearing the flag lets the next open reuse the cache until it ages out.
                refresh = false;
            }
            return;

        }, null);
    }
    private void GetHelpList()
    {
        helpList.Clear();
        if (helperDic != null)
        {
            // Key 1 entries get relation 1 and go first; key 0 entries keep whatever relation
            // value they already had.
            if (helperDic.ContainsKey(1) && helperDic[1] != null)
            {
                List<Role> lst = helperDic[1];
                for (int i = 0, iMax = lst.Count; i < iMax; i++)
                {
                    lst[i].relation = 1;
                }
                helpList.AddRange(lst);
            }
            if (helperDic.ContainsKey(0) && helperDic[0] != null)
            {
                helpList.AddRange(helperDic[0]);
            }
        }
    }
}
