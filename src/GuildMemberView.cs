/*
 * Shows the guild member tab. GuildMemberItem rows show each member's level, name, contribution
 * and last login date. GuildMemberView fills the list with the current guild's members, sorted by
 * job, level and contribution, and remembers the selected member. It lays out the add-friend, kick
 * and transfer-leader buttons by the viewer's own job. Each action asks for confirmation before
 * sending its request. Kick and transfer replies replace UIDataManager.sociatyConfig and rebuild
 * the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildMemberItem : BaseItem {
    UILabel rankLabel; // 排名标签
    UILabel levelLabel; // 等级标签
    UILabel nameLabel; // 名称标签
    UILabel devoteLabel; // 贡献标签
    UILabel jobLabel; // 职位标签
    UILabel lastLoginLabel; // 最后上线标签
    UISprite sexSprite; // 性别
    SociatyMemberConfig vo;

    public GuildMemberItem(GameObject go, object itemVO)
        : base(go, itemVO) {
    }

    protected override void InitStatic() {
        base.InitStatic();
        rankLabel = mGO.transform.Find("Rank/Label").GetComponent<UILabel>();
        levelLabel = mGO.transform.Find("Level/Label").GetComponent<UILabel>();
        nameLabel = mGO.transform.Find("Name/Label").GetComponent<UILabel>();
        devoteLabel = mGO.transform.Find("Devote/Label").GetComponent<UILabel>();
        lastLoginLabel = mGO.transform.Find("LastLogin/Label").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO) {
        // A value that is not a SociatyMemberConfig becomes null, and Update then leaves the
        // labels untouched.
        vo = itemVO as SociatyMemberConfig;
        base.UpdateItemVO(itemVO);
     
    }
    public override void Update() {
        if (this.vo != null) {
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Name;
            devoteLabel.text = vo.Contribution.ToString();
            // LastLoginTime is taken as DateTime ticks; the shown date is year/month/day without
            // zero padding, and 0 ticks gives "1/1/1".
            DateTime time = new DateTime(vo.LastLoginTime);
            lastLoginLabel.text = time.Year + "/" + time.Month + "/" + time.Day;
        }
    }
}
public class GuildMemberView : BaseView {

    public ClipView clipView;
    GameObject friendBtn;
    GameObject tickBtn;
    GameObject assignLeaderBtn;
    /// <summary>
    /// Guild config last loaded into the list, compared by reference in Show to decide whether to
    /// rebuild.
    /// </summary>
    SociatyConfig curSociatyConfig;
    SociatyMemberConfig curSociatyMemberConfig;
    List<SociatyMemberConfig> _data;
    
    public GuildMemberView(GameObject go)
        : base(go) {
    
    }

    protected override void InitStatic() {
        friendBtn = mTrans.Find("Btns/Friend").gameObject;
        tickBtn = mTrans.Find("Btns/Tick").gameObject;
        assignLeaderBtn = mTrans.Find("Btns/AssignLeader").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }
    BaseItem CreateItem(GameObject itemGO, object itemVO) {
        GuildMemberItem item = new GuildMemberItem(itemGO, itemVO);
        return item;
    }
    protected override void AddEvent() {
        clipView.onClickItem = OnClickItem;

        MouseClickEvent.Get(friendBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tickBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(assignLeaderBtn).onClick = OnBtnClicked;
    }
    void OnClickItem(BaseItem item) {
        clipView.focusItem = item;
        // The selected member stays in use by every button handler until another row is picked.
        curSociatyMemberConfig = clipView.focusItem.itemVO as SociatyMemberConfig;
        Debug.Log("curSociatyMemberConfig" + curSociatyMemberConfig.Name);
    }

    void OnBtnClicked(GameObject source) {
        // All three buttons need a selected member; otherwise a float message is shown and no
        // dialog opens.
        if (clipView.focusItem == null)
        {
            
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }
        // Blocks every action on the player's own entry by comparing the member id with the role
        // id.
        if (curSociatyMemberConfig._id == UIDataManager.Instance.role._id)
        {

            UITool.ShowFloatMsg("不能操作自己");
            return;
        }

        switch (source.name)
        {


            case "Friend":

                MsgBox.Instance.Show(AddFriend, "提 示", string.Format("确定要将玩家【{0}】加为好友？", (clipView.focusItem.itemVO as SociatyMemberConfig).Name), "确 定", "取 消");

                break;

            case "Tick":
                MsgBox.Instance.Show(TickMember, "提 示", string.Format("确定要将【{0}】踢出公会？", (clipView.focusItem.itemVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;

            case "AssignLeader":
                MsgBox.Instance.Show(AssignLeader, "提 示", string.Format("确定要将会长权限移交给【{0}】？", (clipView.focusItem.itemVO as SociatyMemberConfig).Name), "确 定", "取 消");
                break;

            default:

                break;

        }
    }

    /// <summary>
    /// MsgBox passes the dialog answer; like the kick and transfer handlers, this one acts only on
    /// true.
    /// </summary>
    void AddFriend(bool prarm) {
        if (prarm)
        {
           
            UITool.ShowLoading(true, true);
            // Sends a friend invite to the selected member; the reply only ends loading and shows
            // a float message.
            Cmds1.SendInvite(curSociatyMemberConfig._id, delegate(FriendBag data)
            {
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg("请求已经发送");
               
            });
        }
    }
    void TickMember(bool prarm) {
        if (prarm)
        {
           
            UITool.ShowLoading(true, true);
            // The reply is the whole updated guild config, which replaces the global one; the rows
            // follow its member order because no sort runs here.
            Cmds1.RemoveSociatyMember(curSociatyMemberConfig._id, delegate(SociatyConfig data)
            {
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.sociatyConfig = data;
                Debug.Log("踢出返回cout......." + data.Members.Count);

                clipView.ResetAllItem(UIDataManager.Instance.sociatyConfig.Members);
                clipView.ScrollValue = 0;
                _data.Clear();
                _data = data.Members;
            });
        }
    }
    void AssignLeader(bool prarm) {
        if (prarm)
        {
            
            UITool.ShowLoading(true, true);
            // Transfers leadership to the selected member and refreshes the list from the returned
            // guild config, as kick does.
            Cmds1.EnhanceSociatyMember(curSociatyMemberConfig._id, delegate(SociatyConfig data)
            {
                Debug.Log("cout......." + data.Members.Count);
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.sociatyConfig = data;
                _data.Clear();
                clipView.ResetAllItem(UIDataManager.Instance.sociatyConfig.Members);
                clipView.ScrollValue = 0;
                _data = data.Members;
            });
        }
    }
    public override void Show(bool isShow) {
        base.Show(isShow);
        clipView.Show(isShow);

        if (isShow) {
            // Rebuilds only when the global config object has changed. After a kick or transfer it
            // has, so the next Show re-sorts and rebuilds.
            if (curSociatyConfig != UIDataManager.Instance.sociatyConfig)
            {
                curSociatyConfig = UIDataManager.Instance.sociatyConfig;
                // Sorts the shared Members list in place, so other readers of that list see the
                // new order too.
                curSociatyConfig.Members.Sort(SortConfigByContribution);
                clipView.ResetAllItem(curSociatyConfig.Members);
                _data = curSociatyConfig.Members;
                clipView.ScrollValue = 0;
            }
            // Buttons are laid out again on every show, because the viewer's job can change after
            // a transfer.
            initView();
        }
    }
    void initView()
    {
        // With no member config for the viewer, the buttons keep their previous layout.
        if (UIDataManager.Instance.mSociatyMemberConfig != null)
        {
            SociatyMemberConfig config = UIDataManager.Instance.mSociatyMemberConfig;
            switch ((SociatyMemberJob)(config.Job))
            {
                // The chairman gets all three buttons, spaced at x -300, 0 and 300.
                case SociatyMemberJob.Chairman:
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, true);
                    friendBtn.transform.localPosition = new Vector3(-300, 0, 0);
                    tickBtn.transform.localPosition = new Vector3(0, 0, 0);
                    assignLeaderBtn.transform.localPosition = new Vector3(300, 0, 0);
                    break;

                case SociatyMemberJob.Vice_Chairman:
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    friendBtn.transform.localPosition = new Vector3(-197, 0, 0);
                    assignLeaderBtn.transform.localPosition = new Vector3(177, 0, 0);
                    break;
                // Any other job sees only the add-friend button, moved to x -27.
                default:
                    NGUITools.SetActive(tickBtn, false);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    friendBtn.transform.localPosition = new Vector3(-27, 0, 0);
                    break;

            }
        }
        
    }
    /// <summary>
    /// Sorts by Job descending, then Level ascending, then Contribution ascending; pairs with a
    /// null compare equal. For example, Job 2 against Job 1 gives -1, so the Job 2 member comes
    /// first.
    /// </summary>
    private static int SortConfigByContribution(SociatyMemberConfig a, SociatyMemberConfig b) {

        if (null != a && null != b) {
            
           
            if (a.Job < b.Job) {
                return 1;
            }else if (a.Job > b.Job) {
                return -1;
            }
            if (a.Level < b.Level)
            {
                return -1;
            }
            else if (a.Level > b.Level)
            {
                return 1;
            }
            if (a.Contribution < b.Contribution)
            {
                return -1;
            }
            else if (a.Contribution > b.Contribution)
            {
                return 1;
            }
           
        }
        return 0;
    }
}
