/*
 * Hosts the sign-in grid. InitStatic binds a ClipView with seven items per row, each built as a
 * LoginAwardSignInItem, and the close button's object name is passed to onClickBtn. The first Show
 * fetches the reward list from the server, numbers it by day and caches it in UIDataManager. Once
 * that cache exists, a later Show makes no request and does not reset the items.
 */
using System;
using UnityEngine;
using System.Linq;

public class LoginAwardView : BasePanel
{
	public StringDelegate onClickBtn;
	private GameObject closeBtn;
	public GameObject loginShow;
	private int btnNum=31;
	public int days=DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month);
	
	private bool isLoading;
    public ClipView clipView;
    public GameObject ShowTips;
    public GameObject show;
    public LoginAwardView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        loginShow = mTrans.Find("ClipView").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.MaxPerLine = 7;
		ShowTips = mTrans.Find("SignInShowTips/Frame").gameObject;
		show = mTrans.Find("SignInShowTips").gameObject;
   }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        LoginAwardSignInItem item = new LoginAwardSignInItem(itemGO, itemVO);
        return item;
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

	private void OnClickShowTips(GameObject ob)
	{
		show.SetActive(false);
	}
	
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.dailyLoginRewardsConfigList == null)
            {
                // The grid stays hidden behind a loading indicator until the list arrives.
                loginShow.SetActive(false);
                UITool.ShowLoading(true);
                Cmds1.GetDailyLoginRewardsList((list) =>
                {
                    isLoading = false;
                    Debug.Log("签到的天数是" + list.Count);
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Days are 1-based list positions: the third entry becomes day 3, which
                        // each item shows as its day label.
                        list[i].day = i + 1;
                    }
                    UIDataManager.Instance.dailyLoginRewardsConfigList = list;
                    clipView.ResetAllItem<DailyLoginRewardsConfig>(list);
                    UITool.ShowLoading(false);
                    loginShow.SetActive(true);
                });
            }

        }
    }
}
