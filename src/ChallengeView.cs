/*
 * Sets up the arena panel and reacts to its clicks. InitStatic finds the labels, the four rival
 * slots and the two sub-views, and AddEvent wires the close and record buttons and each slot's
 * challenge button and icon. SetChallengeRoles sorts the rivals into roles, so slot i shows
 * roles[i], and a click finds its rival from that shared index. The record sub-view fills its rows
 * from the player's saved arena logs each time it opens. A rematch looks up the rival by id, then
 * sets the challenge rival, the revenge mode and the battle type before asking for the formation
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// Arena screen: own rank and challenges left, the rivals by rank (slots "Main/Roles/Role0".."Role3",
/// each with a challenge button), a rival's heroes (surfaceHeroInfoView) and the revenge records
/// (recordView). The two sub-views are static so that list rows can reach them.
/// </summary>
public class ChallengeView : BasePanel
{
    /// <summary>
    /// Each InitStatic replaces these, so list rows reach the sub-views of the panel built last.
    /// </summary>
    public static SurfaceHeroInfoView surfaceHeroInfoView;
    public static RecordView recordView;

    /// <summary>
    /// Receives the clicked object's name; only the close button calls it here.
    /// </summary>
    public StringDelegate onClickBtn;

    private const int RoleSlots = 4;
    private GameObject closeBtn;
    private GameObject recordBtn;
    private UILabel rankLabel;
    private UILabel challengeNumLabel;
    private UILabel nameLabel;
    private List<GameObject> roleSlots;
    /// <summary>
    /// Rivals in slot order; it starts empty, so a click before SetChallengeRoles finds no rival.
    /// </summary>
    private List<Role> roles = new List<Role>();

    public ChallengeView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        recordBtn = mTrans.Find("Main/Btn_Record").gameObject;
        rankLabel = mTrans.Find("Main/Label_Ranking").GetComponent<UILabel>();
        challengeNumLabel = mTrans.Find("Main/Label_ChallengeNum").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Main/Label_Name").GetComponent<UILabel>();
        roleSlots = new List<GameObject>();
        for (int i = 0; i < RoleSlots; i++)
        {
            roleSlots.Add(mTrans.Find("Main/Roles/Role" + i).gameObject);
        }
        surfaceHeroInfoView = new SurfaceHeroInfoView(mTrans.Find("SurfaceInfo").gameObject);
        surfaceHeroInfoView.CloseSurfaceInfoGO();
        recordView = new RecordView(mTrans.Find("Record").gameObject);
        recordView.Show(false);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(recordBtn).onClick = OnRecordClicked;
        for (int i = 0; i < RoleSlots; i++)
        {
            // Both buttons must be direct children of their slot, since SlotRole finds the slot
            // through the clicked object's parent.
            MouseClickEvent.Get(roleSlots[i].transform.Find("Btn_Challenge").gameObject).onClick = OnChallengeClicked;
            MouseClickEvent.Get(roleSlots[i].transform.Find("Icon").gameObject).onClick = OnIconClicked;
        }
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    void OnRecordClicked(GameObject source)
    {
        recordView.Show(true);
    }

    Role SlotRole(GameObject source)
    {
        // The parent is the slot, so the button under Role2 gives index 2 and then roles[2]; an
        // index beyond the rivals gives null and the click does nothing.
        int index = roleSlots.IndexOf(source.transform.parent.gameObject);
        return index >= 0 && index < roles.Count ? roles[index] : null;
    }

    void OnChallengeClicked(GameObject source)
    {
        Role role = SlotRole(source);
        if (role != null) ChallengeMediator.Instance.ChallengeBtn(role);
    }

    void OnIconClicked(GameObject source)
    {
        Role role = SlotRole(source);
        if (role != null) surfaceHeroInfoView.ShowSurfaceInfoGO(role);
    }

    /// <summary>
    /// The challenge count is shown out of the daily 5.
    /// </summary>
    public void SetMainViewInfo(string ranking, string leftNum, Role role)
    {
        rankLabel.text = ranking;
        challengeNumLabel.text = leftNum + " / 5";
        nameLabel.text = role != null ? role.Nick : string.Empty;
    }

    /// <summary>
    /// Rivals by ascending rank fill the slots; slots without a rival are hidden.
    /// </summary>
    public void SetChallengeRoles(Dictionary<int, Role> rivals)
    {
        // Null rivals are dropped and the rest are sorted by jjcRank. For example, ranks 12, 3 and
        // 40 put rank 3 in Role0, 12 in Role1 and 40 in Role2, and Role3 is hidden. Rivals beyond
        // the fourth are not shown.
        roles = rivals == null ? new List<Role>() : rivals.Values.Where(r => r != null).OrderBy(r => r.RoleInfo.jjcRank).ToList();
        for (int i = 0; i < RoleSlots; i++)
        {
            bool has = i < roles.Count;
            roleSlots[i].SetActive(has);
            if (!has) continue;
            Transform slot = roleSlots[i].transform;
            slot.Find("Name").GetComponent<UILabel>().text = roles[i].Nick;
            slot.Find("Ranking").GetComponent<UILabel>().text = "排名: " + roles[i].RoleInfo.jjcRank;
            HeroConfig head = roles[i].RoleInfo.HeadCard;
            // The icon changes only when the head card's quality index falls inside its level
            // data; otherwise the slot keeps its previous sprite.
            if (head != null && head.lvData != null && head.CurrQualityIndex < head.lvData.Count)
            {
                slot.Find("Icon").GetComponent<UISprite>().spriteName = "C" + head.CardId + DataSource.GetImageInfo(head.lvData[head.CurrQualityIndex].Quality);
            }
        }
    }

    /// <summary>
    /// Revenge records of the role (rows "Grid/Record0".. under it); a rematch looks the rival up
    /// and opens the formation screen for a revenge battle.
    /// </summary>
    public class RecordView : BaseView
    {
        private bool searching;

        public RecordView(GameObject go) : base(go) { }

        protected override void InitStatic()
        {
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(mTrans.Find("Btn_Close").gameObject).onClick = delegate(GameObject go) { Show(false); };
        }

        public override void Show(bool isShow)
        {
            base.Show(isShow);
            // Nothing is filled when the view is hidden or when the player has no role or no logs.
            if (!isShow || UIDataManager.Instance.role == null || UIDataManager.Instance.role.jjcInfoList == null) return;
            // i counts records across all logs, so rows are taken in order Record0, Record1 and so
            // on, and each opening makes a new RecorItemView for each row.
            int i = 0;
            foreach (var log in UIDataManager.Instance.role.jjcInfoList.Values)
                foreach (var record in log.Values)
                    new RecorItemView(mTrans.Find("Grid/Record" + i++).gameObject).SetRecordInfo(record);
        }

        public void AgainBtnDelegate(JjcSaveConfig jjcSaveConfig)
        {
            // searching blocks a second lookup while one is pending; both the success and the
            // error callbacks clear it.
            if (searching || jjcSaveConfig == null) return;
            searching = true;
            Cmds1.SearchRoleById(jjcSaveConfig.thisRoleID, delegate(Role role)
            {
                searching = false;
                // A null role ends the rematch with nothing changed and the records still open.
                if (role == null) return;
                // The rival, the mode and the battle type are all set before the notification is
                // sent, so they are already in place when it is handled.
                Global.ChallengeRole = role;
                GameManager.GAMEMODE = GameManager.GameMODE.REVENGE;
                Show(false);
                SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
                Facade.Instance.SendNotification(NotifyDef.OPEN_EMBATTLE);
            }, delegate(string error)
            {
                searching = false;
            });
        }
    }
}
