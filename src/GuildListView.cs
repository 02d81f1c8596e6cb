/*
 * Shows the guild list tab. The list comes either from search results left in
 * SearchGuildView.searchResultList or from the server, and fills a one-column ClipView of
 * GuildItem rows. Picking a row checks the role's ApplySociatyList to decide whether the join
 * button joins or cancels a pending application. Join and cancel replies replace that list and
 * rebuild the rows from the last server list. The create and search buttons open the matching
 * guild detail tabs. Join and create are hidden while the player already belongs to a guild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;

public class GuildListView : BaseView {
    /// <summary>
    /// The action the join button performs for the focused guild.
    /// </summary>
    public enum Tab {
        Join,
        Cancel
    }
    public ClipView clipView;
    GameObject joinBtn;
    GameObject createBtn;
    GameObject searchBtn;
    /// <summary>
    /// Last list returned by GetSociatyList; the rows are rebuilt from it after join or cancel
    /// replies, and Show compares against it by reference.
    /// </summary>
    List<SociatyConfig> _data;
    Tab curTab;
    public GuildListView(GameObject go)
        : base(go) {
            
    }

    protected override void InitStatic() {
        joinBtn = mTrans.Find("Btn_Join").gameObject;
        createBtn = mTrans.Find("Btn_Create").gameObject;
        searchBtn = mTrans.Find("Btn_Search").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;

        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }
    BaseItem CreateItem(GameObject itemGO, object itemVO) {
        GuildItem item = new GuildItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent() {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(joinBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(createBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn).onClick = OnBtnClicked;
    }

    void OnClickItem(BaseItem item) {
        clipView.focusItem = item;
        if (UIDataManager.Instance.role.RoleInfo.ApplySociatyList != null)
        {
            // Cancel when the focused guild's id is already among the role's applications; with no
            // application list, Join.
            curTab = (UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Contains((clipView.focusItem.itemVO as SociatyConfig)._id)) ? (GuildListView.Tab.Cancel) : GuildListView.Tab.Join;
        }
        else {
        
            curTab = GuildListView.Tab.Join;
        }
        showButtonState();
    }

    void showButtonState()
    {
        joinBtn.transform.Find("Label").GetComponent<UILabel>().text = (curTab == Tab.Join) ? "加入" : "取消";
    }
    void OnBtnClicked(GameObject source) {
        switch (source.name) {
            case "Btn_Join":
                // Without a selected row the button does nothing.
                if (clipView.focusItem == null) return;
                if (curTab == GuildListView.Tab.Join)
                {
                    // Joining asks first and MsgBox passes the answer to JoinGuild; cancelling
                    // skips the dialog and calls JoinGuild(true) directly.
                    MsgBox.Instance.Show(JoinGuild, "提 示", string.Format("确定要加入【{0}】公会？", (clipView.focusItem.itemVO as SociatyConfig).Name), "确 定", "取 消");
                }
                else {
                    JoinGuild(true);
                }
                
                break;

            case "Btn_Create":
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.CreatGuild);
                
                break;

            case "Btn_Search":
                Facade.Instance.SendNotification("OPEN_GUILD_DETAIL", GuildDetailView.Tab.SearchGuild);
                
                break;

            default:

                break;

        }

    }

    /// <summary>
    /// A false answer from the dialog does nothing. curTab picks between the apply request and the
    /// cancel request.
    /// </summary>
    void JoinGuild(bool param)
    {
        if (param)
        {
            if (curTab == GuildListView.Tab.Join)
            {
                Cmds1.AddSociatyByScId((clipView.focusItem.itemVO as SociatyConfig)._id, delegate(List<string> data)
                {
                    // The server returns the full application list, which replaces the local one
                    // so later row picks see the new state.
                    UIDataManager.Instance.role.RoleInfo.ApplySociatyList = data;
                    Debug.Log("申请加入公会返回");
                    UITool.ShowFloatMsg("请求已发送");
                    clipView.ResetAllItem(_data);
                });
            }
            else
            {
                Cmds1.CancelAddSociaty((clipView.focusItem.itemVO as SociatyConfig)._id, delegate(List<string> data)
                {
                    Debug.Log("取消申请加入公会返回");
                    UIDataManager.Instance.role.RoleInfo.ApplySociatyList = data;
                    clipView.ResetAllItem(_data);
                    // After a cancel the guild is no longer applied to, so the button goes back to
                    // join.
                    curTab = GuildListView.Tab.Join;
                    showButtonState();
                });
            }
        }  
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        clipView.Show(isShow);
        if (show)
        {
            // Search results are used once and then cleared, so the next Show fetches from the
            // server. The return skips the button layout below.
            if (SearchGuildView.searchResultList != null)
            {
                SearchGuildView.searchResultList.Sort(SortConfigByLevel);
                // LINQ orderby is stable, so the final order is by Name descending, and only equal
                // names keep the order from the level sort.
                var query = from pet in SearchGuildView.searchResultList
                            orderby pet.Name descending
                            select pet;
                clipView.ResetAllItem(query.ToList());
                SearchGuildView.searchResultList = null;
                return;
            }
            else
            {
                Cmds1.GetSociatyList(delegate(List<SociatyConfig> data)
                {
                    Debug.Log("返回公会列表..........................:" + data.Count);
                    // Compared by reference: when the same list object comes back, no re-sort or
                    // reset happens, but the scroll still returns to the top.
                    if (_data != data)
                    {
                        data.Sort(SortConfigByLevel);
                        var query = from pet in data
                                    orderby pet.Name descending
                                    select pet;
                        clipView.ResetAllItem(query.ToList());
                        _data = data;

                    }
                    clipView.ScrollValue = 0;

                }); 
            }
            // Without a guild the search button sits at x -230 beside the join and create buttons;
            // with a guild those two are hidden and it sits at x -22.
            searchBtn.transform.localPosition = (UIDataManager.Instance.sociatyConfig == null) ? new Vector3(-230, -280,0) : new Vector3(-22, -280,0);

            NGUITools.SetActive(joinBtn, UIDataManager.Instance.sociatyConfig == null);
            NGUITools.SetActive(createBtn, UIDataManager.Instance.sociatyConfig == null);
        }
    }

    /// <summary>
    /// Puts the player's own guild first, then sorts by ascending Level; pairs with a null are
    /// equal. For example, if a is the player's guild and b is not, the result is -1.
    /// </summary>
    private static int SortConfigByLevel(SociatyConfig a, SociatyConfig b)
    {
        
        if (null != a && null != b) {
            if (UIDataManager.Instance.sociatyConfig != null) {
            
                if (a._id == UIDataManager.Instance.sociatyConfig._id) {
                    return (b._id == UIDataManager.Instance.sociatyConfig._id) ? 0 : -1;
                }
                if (b._id == UIDataManager.Instance.sociatyConfig._id) {
                    return 1;

                }
            }
            if (a.Level < b.Level) {
                return -1;
            } else if (a.Level > b.Level) {
                return 1;
            }  
        }
        return 0;
    }

    

}
