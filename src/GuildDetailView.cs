/*
 * Builds the guild detail window out of five sub-views and switches between them by Tab.
 * Create-guild and search-guild act as overlays: selecting either hides both, shows the chosen one
 * and leaves the list, member and join-request views as they were. Selecting any of those three
 * hides the two overlays and all three, then shows only the chosen one. Showing the window
 * reapplies currTab each time.
 */
using UnityEngine;

//工会详情界面
public class GuildDetailView : BasePanel
{
    public GuildDetailView(GameObject go)
        :base(go)
    {
        
    }
    /// <summary>
    /// Set by GuildDetailMediator; the close button calls it only when it is assigned.
    /// </summary>
    public VoidDelegate onClickCloseBtn;

    GameObject closeBtn;

    public GuildListView guildListView;
    public GuildMemberView memberView;
    public GuildEnrollCheckView enrollCheckView;
    public CreatGuildView creatGuildView;
    public SearchGuildView searchGuildView;

    public Tab currTab { get; set; }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        guildListView = new GuildListView(mTrans.Find("Tab/GuildList").gameObject);
        memberView = new GuildMemberView(mTrans.Find("Tab/Member").gameObject);
        enrollCheckView = new GuildEnrollCheckView(mTrans.Find("Tab/EnrollCheck").gameObject);
        creatGuildView = new CreatGuildView(mTrans.Find("Tab/CreateGuild").gameObject);
        searchGuildView = new SearchGuildView(mTrans.Find("Tab/SearchGuild").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;
    }
    void OnCloseBtnClicked(GameObject source)
    {
        if (onClickCloseBtn != null)
            onClickCloseBtn();
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Reapplying currTab here means a tab set while the window was hidden takes effect when it
        // opens.
        if (isShow)
            ShowTab(currTab);
    }
    public void ShowTab(Tab tab)
    {
        currTab = tab;
        creatGuildView.Show(false);
        searchGuildView.Show(false);
        // Create and search return early, so the three main views keep whatever they were showing
        // underneath.
        if (currTab == Tab.CreatGuild)
        {
            creatGuildView.Show(true);
            return;
        }
        else if (currTab == Tab.SearchGuild)
        {
            searchGuildView.Show(true);
            return;
        }
        guildListView.Show(false);
        memberView.Show(false);
        enrollCheckView.Show(false);
        switch (tab)
        {
            case Tab.GuildList:
                guildListView.Show(true);
                break;
            case Tab.Member:
                memberView.Show(true);
                break;
            case Tab.EnrollCheck:
                enrollCheckView.Show(true);
                break;
        }
    }
    /// <summary>
    /// 工会详情界面标签
    /// </summary>
    public enum Tab
    {
        GuildList = 0, //工会列表
        Member,    //工会成员列表
        EnrollCheck, //审核晋级列表
        CreatGuild,//创建工会
        SearchGuild,//搜索工会
    }
}
