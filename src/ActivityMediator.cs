/*
 * A PureMVC mediator and its NGUI panel list server-supplied activities six per page, preview each
 * activity's rewards, and offer an activation-code tab. On OPEN_ACTIVITY the mediator opens the
 * view and requests the list through Cmds1.GetActivityList. The sorted list goes to
 * ActivityView.creatActivity, which clones one tab button per activity and shows the first page.
 * The view reports each click by the clicked GameObject's name through onClickBtn, and the
 * mediator switches on that name to page, claim rewards, open the hero screen, buy bag space or
 * redeem a code. The claim request reads the view's activeData and page, which are set whenever a
 * tab is selected.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class ActivityMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "ActivityMediator";
	public readonly static ActivityMediator Instance = new ActivityMediator();
	private ActivityView view;
	private AidSelectItem item;
	private bool isLoading;
	private List<ActivityConfig> activtyList;
	private List<RewardConfig> acitivtyReward;
	/// <summary>
	/// Read by IsRewardCanGet as DateTime ticks, where 0 means no earlier claim time is known.
	/// </summary>
	public long LastGainRewardTime = 0;
	
	public ActivityMediator ()
		: base(MEDIATOR_NAME)
	{
		_uiLayer = UIManager.Layer.Second;
		mNotify = "OPEN_AID_SELECT";
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add(NotifyDef.OPEN_ACTIVITY);
		list.Add(NotifyDef.CLOSE_ACTIVITY);
		
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case NotifyDef.OPEN_ACTIVITY:
			MainSceneManager.SetHasNews(13,false);
			// A non-empty Type is remembered in lastNotify and shows the loading indicator at
			// once; Init may also show it when the panel is first built.
			if (!string.IsNullOrEmpty(notification.Type))
			{
				lastNotify = notification.Type;
				UITool.ShowLoading(true);
			}
			OpenView();
			Cmds1.GetActivityList(list => {
				activtyList = list;
				// An empty list shows a message and hides loading without calling creatActivity,
				// so the view keeps whatever buttons it already had.
				if(activtyList.Count == 0)
				{
                    UITool.ShowMsgBox("暂无活动");
					UITool.ShowLoading(false);
					return;
				}
				// Sorts by OpenTime descending, since the comparison is negated, and breaks ties
				// by ascending _id. For example, OpenTime 200 comes before 100, and with equal
				// times id "a" comes before "b".
				activtyList.Sort((a1,a2) =>{ 
				     int compareResult = -a1.OpenTime.CompareTo(a2.OpenTime);
                      if (compareResult == 0)        
						return a1._id.CompareTo(a2._id); return compareResult;                           
					});
				view.creatActivity(activtyList);
				UITool.ShowLoading(false);
			}, (error) => {
				// Clearing isLoading on error lets a later Init show the loading indicator again.
				isLoading = false;
				UITool.ShowLoading(isLoading);
			});
			break;
		case NotifyDef.CLOSE_ACTIVITY:
			CloseView();
			break;
		}
	}
	
	protected override void Init()
	{
		go = UITool.FindUIGameObject("Activity", UITool.PanelType.Center);
		// AddEvent dereferences both view and item, so both are assigned before base.Init.
		baseView = view = new ActivityView(go);
        item = new AidSelectItem(view.activationPackage);
		recordLast = false;
		base.Init();
		
		// While a load is already marked in progress, the indicator is not shown a second time.
		if (isLoading)
			return;
		
		isLoading = true;
		UITool.ShowLoading(isLoading);
	}

	
	protected override void AddEvent()
	{
		view.onClickBtn = OnClickBtn;
        item.onClickBtn = OnClickBtn;
	}
	
	/// <summary>
	/// Shared by the view and the redeem item; the key is a button's GameObject name, so renaming a
	/// node in the prefab silently drops its case.
	/// </summary>
	private void OnClickBtn(string btnName)
	{
		switch (btnName)
		{
		case "Btn_Close":
			Close();
			break;
		case BtnName.Button_Left:
			view.prePage();
			break;
		case "Button_right":
			view.nextPage();
			break;
		case BtnName.Button_Receive2:
			// 清理背包武将
			int MaxHeroCount = UIDataManager.Instance.role.RoleInfo.MaxBag;
			int CurHeroCount = UIDataManager.Instance.role.Bag.Count;
			Debug.Log("坑爹啊----"+view.activeData.IsRewardCanGet);
			// The values 1 and 0 each stop with a message; any other value falls through to the
			// bag check and the request.
			if (view.activeData.IsRewardCanGet == 1)
			{
				UITool.ShowMsgBox("已领取过");
				return;
			}
			if (view.activeData.IsRewardCanGet == 0)
			{
				UITool.ShowMsgBox("未到奖励领取时间");
				return;
			}
			if (CurHeroCount + 2 >MaxHeroCount)
			{
				view.MyMsgBoxShow("你的武将存放位置不足或者清理背包", "清理背包", "购买背包", ActivityView.MyEnum.bag);
				return;
			}
			// view.page holds the _id of the selected activity. Setting IsRewardCanGet to 1 on
			// success makes a second click stop at the first check.
			Cmds1.AcitivtyReward(view.page, successParam => {
				view.activeData.IsRewardCanGet = 1;
				UITool.ShowLoading(false);
				UIDataManager.Instance.AddRewardData(successParam);
				UITool.ShowMsgBox("奖励领取成功");
			}, (error) => {
				isLoading = false;
				UITool.ShowLoading(isLoading);
			});
			break;
		case BtnName.Button_Nowgo:
			Application.OpenURL("http://bbs.9game.cn/forum-2720-1.html");
			break;
		case "MsgBoxBtn1":  //清理背包
			// Clears and hides the custom box before sending OPEN_CHARACTAR, so it is not left
			// over the hero screen.
			view.MsgBoxLabel.text = string.Empty;
			view.MyMsgBox.SetActive(false);
			Facade.Instance.SendNotification(NotifyDef.OPEN_CHARACTAR);
			break;
		case "MsgBoxBtn2":  //购买背包
			// The dictionary indexer throws KeyNotFoundException if no entry exists under the
			// MaxBag key.
			ShopConfig  config = UIDataManager.Instance.shopConfigDic[BuyShopItemType.MaxBag.ToString()];
			Cmds1.BuyShopItem(config._id, successParam => {
				TDGAItem.OnPurchase("购买道具", 1, config.currPrice);
				UIDataManager.Instance.AddRewardData(successParam);
				UITool.ShowLoading(false);
				UITool.ShowFloatMsg("购买成功");
				view.MyMsgBox.SetActive(false);
			});
			break;
        case "Button":
            // Loading is hidden only in the success callback; the redeem call passes no error
            // handler.
            UITool.ShowLoading(true);
            Cmds1.UseActivationCode(item.input.text, successParam =>
            {
                UITool.ShowLoading(false);
                UITool.ShowFloatMsg("领取成功");
                UIDataManager.Instance.AddRewardData(successParam);
            });
            break;
	    case BtnName.Tab_Redeem:
            // Hides the activity content and shows the redeem item; OnBtnActClicked reverses this
            // when a tab is picked.
            NGUITools.SetActive(view.excitingActivities, false);
	        item.Show(true);
	        break;

		}
	}


	//是否到领取点
	public bool IsRewardCanGet(string GetTime)
	{
        // Each semicolon-separated range has the form start-end, and only the first two characters
        // of each side are parsed as an hour. With no earlier claim, the result is true when the
        // current hour lies strictly between them: "10:00-14:00" gives true at 11, 12 and 13 but
        // not at 10 or 14. A range without '-' throws IndexOutOfRangeException, and non-digits
        // throw FormatException.
        string[] a = GetTime.Split(';');
		for (int i = 0; i < a.Length; i++)
		{
			string[] b = a[i].Split('-');
			string c1 = b[0]; //开始时间
			string c2 = b[1]; //结束时间
			//获取统一格式 24小时制的
			int CurHourMin = System.DateTime.Now.Hour;
			string tag = c1.Substring(0,2);
			
			int c1Num = int.Parse(c1.Substring(0, 2));
			int c2Num = int.Parse(c2.Substring(0, 2));
			
			if (LastGainRewardTime == 0)
			{
				if (CurHourMin > c1Num && CurHourMin < c2Num)
				{
					return true;
				}
			}
			else
			{
				// The ticks build an Unspecified DateTime, which ToLocalTime treats as UTC before
				// it converts to local time.
				System.DateTime dt = new System.DateTime(LastGainRewardTime).ToLocalTime();
				CurHourMin = dt.Hour;
				// With a stored claim time, a range matches only when the claim hour is before
				// both the start and the end hour.
				if (CurHourMin < c1Num && CurHourMin < c2Num)
				{
					return true;
				}
			}
			
		}
		return false;
	}
}

public class ActivityView: BasePanel
{
	private GameObject closeBtn;
	private GameObject leftBtn;
	private GameObject rightBtn;
	
	public UILabel pageLabel;
	public StringDelegate onClickBtn;
    public GameObject soucreTabBtn;
	private List<GameObject> btns;
	private int curPage = 1;
	private int maxPage;
	/// <summary>
	/// showPage also uses a literal 6 for the page size, so the two must change together.
	/// </summary>
	private int onePage = 6;  //每页显示6个
						   
	private UILabel titleLab;
	private UILabel conentLab;
	private GameObject takebtn2;
	private GameObject gotobtn;
	
	private Dictionary<string , UISprite> icons = new Dictionary<string, UISprite>();
	private Dictionary<string , UILabel> numlabs = new Dictionary<string, UILabel>();
	private List<ActivityConfig> data;
	private UIGrid rewardGrid;
	
	public GameObject btn00;

	public UIScrollBar scrollBar;
    public string page;
    
    public GameObject MyMsgBox;
    public UILabel MsgBoxLabel;
    public GameObject MsgBoxBtn1;
    public UILabel MsgBoxBtn1Label;
    public GameObject MsgBoxBtn2;
    public UILabel MsgBoxBtn2Label;
    public MyEnum myEnum;

    public GameObject tab_Redeem;
    public GameObject excitingActivities;
    public GameObject activationPackage;

    public ActivityConfig activeData;
	private List<RewardGrid> rewards;
	/// <summary>
	/// Parallel to btns by index; OnBtnActClicked maps a clicked clone back to its config through
	/// IndexOf.
	/// </summary>
	private List<ActivityConfig> _data;
	public enum MyEnum
	{
		store,
		bag
	}
    //活动类型
	public enum ActivityType
	{
		Nnull,
		ONE,
		TWO
	}
	public ActivityView(GameObject go)
	: base(go)
	{
		
	}
	protected override void InitStatic()
	{	
		closeBtn = mTrans.Find("Btn_Close").gameObject;
        soucreTabBtn = mTrans.Find("Tab/Tab_1").gameObject;

	    tab_Redeem = mTrans.Find("Tab/Tab_Redeem").gameObject;
	    activationPackage = mTrans.Find("Tab/ActivationPackage").gameObject;
        excitingActivities = mTrans.Find("Tab/ExcitingActivities").gameObject;

		// The template tab stays hidden. creatActivity clones it, and showPage decides each
		// clone's visibility.
		NGUITools.SetActive(soucreTabBtn, false);
		
		rightBtn = mTrans.Find("Tab/Button_Left").gameObject;
		leftBtn = mTrans.Find("Tab/Button_right").gameObject;
		pageLabel = mTrans.Find("Tab/Label_page").GetComponent<UILabel>();
		
		MyMsgBox = mTrans.Find("MyMsgBox").gameObject;
		MsgBoxLabel = mTrans.Find("MyMsgBox/MsgBoxLabel").GetComponent<UILabel>();
		MsgBoxBtn1 = mTrans.Find("MyMsgBox/MsgBoxBtn1").gameObject;
		MsgBoxBtn1Label = mTrans.Find("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel>();
		MsgBoxBtn2 = mTrans.Find("MyMsgBox/MsgBoxBtn2").gameObject;
		MsgBoxBtn2Label = mTrans.Find("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel>();
		
		titleLab = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Label_Name").GetComponent<UILabel>();
		conentLab = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Panel/ItemRoot/Label_content").GetComponent<UILabel>();
		takebtn2 = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Button_Receive2").gameObject;
		gotobtn = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Button_Nowgo").gameObject;
		
		scrollBar = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/ScrollBar").GetComponent<UIScrollBar>(); 
		
		rewardGrid = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Rewards").GetComponent<UIGrid>();
		
		rewards = new List<RewardGrid>();
		// Six fixed slots whose meaning SetRewardVO assigns by index: coin, diamond, hero card,
		// fatigue, exp and hero fragment.
		for (int i = 0; i < 6; i++)
		{
			RewardGrid tmp = new RewardGrid(mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Rewards/Good_" + i).gameObject);
			tmp.Show(false);
			
			rewards.Add(tmp);
		}
	}
	
	protected override void AddEvent()
	{

		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
		
		MouseClickEvent.Get(takebtn2).onClick = OnBtnClicked;
		MouseClickEvent.Get(gotobtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(MsgBoxBtn1).onClick = OnBtnClicked;
		MouseClickEvent.Get(MsgBoxBtn2).onClick = OnBtnClicked;
        MouseClickEvent.Get(tab_Redeem).onClick = OnBtnClicked;

	}
	
	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}




	/// <summary>
	/// Destroys the clones from any earlier call before rebuilding. A null list leaves btns empty
	/// and returns before showPage, so the page label is not refreshed. maxPage is at least 1: 13
	/// activities give ceil(13/6) = 3, and 0 give 1.
	/// </summary>
	public void creatActivity(List<ActivityConfig> value = null)
	{
		_data = value;
		if (btns != null)
		{
			foreach (GameObject obj in btns)
			{
				Object.Destroy(obj);
			}
		}
		
		btns = new List<GameObject>();
		if (value == null)
			return;
		
		
		for (int i = 0; i < value.Count; i++)
		{
			Debug.Log("value"+i+value[i].Name);
			//创建按钮
			ActivityConfig c = value[i];
			GameObject go = Object.Instantiate(soucreTabBtn) as GameObject;
			UITool.AddChild(go,mTrans.Find("Tab").gameObject);
			// Content set here is overwritten each iteration; what remains on screen comes from
			// showPage selecting the first visible tab.
			showActivityContent(c);
			Debug.Log("value+++++"+i+c.UiType);
			go.transform.Find("Label").GetComponent<UILabel>().text = value[i].Name;
			MouseClickEvent.Get(go).onClick = OnBtnActClicked;
			UIToggle t = go.GetComponent<UIToggle>();
			btns.Add(go);
		}

		maxPage = Mathf.Max(1, Mathf.CeilToInt(btns.Count / (float)onePage));
		
		showPage();
	}

	
	public void OnBtnActClicked(GameObject source)
	{
		// Selecting a tab switches back from the redeem panel, stores the activity that the
		// mediator's claim reads, and scrolls the content to the top.
		NGUITools.SetActive(excitingActivities,true) ;
	    NGUITools.SetActive(activationPackage, false);
		int index = btns.IndexOf(source);
		ActivityConfig activity = _data[index];
		page = activity._id;
		activeData = activity;
		showActivityContent(activity);
		
		scrollBar.value = 0;
	    
	}
	
	
	
	
	
	/// <summary>
	/// 最多6个活动页面
	/// </summary>
	private void showPage()
	{
		pageLabel.text = curPage + "/" + maxPage;
		
		for (int i = 0; i < btns.Count; i++)
		{
			GameObject btn = btns[i];
			NGUITools.SetActive(btn, false);
		}
		
		int curPosIndex = 0;
		
		// Page 2 starts at index 6. The loop stops at the smaller of start+6 and the count, so
		// with 13 buttons page 3 shows only index 12.
		int start = (curPage - 1) * onePage;  //比如  第二页从 6-12
		
		int end = btns.Count;
		
		for (int i = start; i < ((start + 6) > end ? end : (start + 6)); i++)
		{
			GameObject btn = btns[i];
			
			// Stacks visible tabs 80 units apart from y = 92, giving 92, 12, -68 and so on.
			btn.transform.localPosition = new Vector3(-392f, (float)(92 - curPosIndex * 80 ),-1);
			NGUITools.SetActive(btn, true);

			
			if (curPosIndex == 0)
			{
				// The first visible tab is auto-selected, so activeData and page always follow the
				// current page.
				OnBtnActClicked(btn);
			}
			
			curPosIndex++;
		}
	}
	
	public void prePage()
	{
		if (curPage > 1 && curPage != 1)
		{
			curPage--;
			
			showPage();
		}
	}
	
	public void nextPage()
	{
		if (curPage < maxPage)
		{
			curPage++;
			
			showPage();
		}
	}
    
	private void addIcon(string parentName)
	{
		UISprite spr = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Goods/" + parentName + "/Sprite_Icon").GetComponent<UISprite>();
		icons.Add(parentName, spr);
		UILabel lab = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Goods/" + parentName + "/Label_Count").GetComponent<UILabel>();
		numlabs.Add(parentName, lab);
	}
	
	/// <summary>
	/// Both action buttons are hidden first, then UiType 1 shows the receive button and 2 shows the
	/// go button; 0 and any other value show neither.
	/// </summary>
	private void showActivityContent(ActivityConfig value)
	{
		NGUITools.SetActive(takebtn2, false);
		NGUITools.SetActive(gotobtn, false);
		titleLab.text = value.Title;
		conentLab.text = value.Content;

		//根据类型设置不同的按钮显示
		switch (value.UiType)
		{
		case (int)ActivityType.Nnull:
			break;
		case (int)ActivityType.ONE:
			NGUITools.SetActive(takebtn2, true);
			break;
		case (int)ActivityType.TWO:
			NGUITools.SetActive(gotobtn, true);
			break;
		}
		//获得奖励
		RewardForShow rfs = value.GetActivityReward();
		SetRewardVO(rfs);
	}
	/// <summary>
	/// 设置奖励数据
	/// </summary>
	/// <param name="vo"></param>
	public void SetRewardVO(RewardForShow vo)
	{
		// A null reward leaves the previous slots and tips as they were.
		if (vo == null)
			return;
		
		foreach (RewardGrid tmp in rewards)
		{
			// Tips are removed from every slot first, so a slot that is hidden or reused does not
			// keep an old hero tip.
			TipsManger.Instance.RemoveTips(tmp.cachedGO);
		}
		
		RewardForShow item = vo;
		
		bool bCoin = item.Coin != 0;
		
		if  (bCoin )
		{
			rewards[0].SetInfo(item.Coin);
		}
		
		rewards[0].Show(bCoin);
		
		bool bDiamond = item.Diamond != 0;
		
		if (bDiamond )
		{
			rewards[1].SetInfo(item.Diamond);
		}
		
		rewards[1].Show(bDiamond);
		
		bool bHero = item.CardDic.Count != 0;
		
		if (bHero == true)
		{
			// Only the first card key is used. It holds a name and a star count separated by an
			// ASCII or full-width comma, so "X,3" gives name X and 3 stars. A key without the star
			// part throws IndexOutOfRangeException.
			string uid = item.CardDic.Keys.ToList<string>()[0];
			
			string[] strArray = uid.Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
			string strTmp1 = strArray[0];
			
			int stars = System.Convert.ToInt32(strArray[1]);
			
			HeroConfig data = UIDataManager.Instance.GetHeroBaseConfigByName(strTmp1);

			string iconName = "C" + data.CardId + DataSource.GetImageInfo(stars);
			
			rewards[2].SetInfo(iconName, 1);
			
			TipsManger.Instance.RegisterTips(rewards[2].cachedGO, data, TipsManger.Layer.ACTIVITY);
		}
		
		rewards[2].Show(bHero);
		
		bool bvigour = item.Fatigue != 0;
		
		if (bvigour )
		{
			rewards[3].SetInfo(item.Fatigue);
		}
		
		rewards[3].Show(bvigour );
	
		bool bSoulStone = item.Exp != 0;
		
		if (bSoulStone )
		{
			rewards[4].SetInfo(item.Exp);
		}
		
		rewards[4].Show(bSoulStone );

        // 特殊奖品，只有武将碎片
		bool bSpcialItem = item.FragDic.Count != 0;
		
		// 如果是武将碎片
		if (bSpcialItem == true)
		{
            // The first fragment key is looked up as a hero name and paired with the first value
            // as the count. Its icon quality comes from the hero's first level entry.
            string item_name = item.FragDic.Keys.ToList<string>()[0];

			HeroConfig data = UIDataManager.Instance.GetHeroBaseConfigByName(item_name);
			
			string iconName = "C" + data.CardId + DataSource.GetImageInfo(data.lvData[0].Quality);

			rewards[5].SetInfo(iconName, item.FragDic.Values.ToList<int>()[0]);
			
			TipsManger.Instance.RegisterTips(rewards[5].cachedGO, data, TipsManger.Layer.ACTIVITY);
		}
		
		rewards[5].Show(bSpcialItem);
		
		// Asks the grid to lay the slots out again after their visibility has changed.
		rewardGrid.repositionNow = true;
	}
    // 提示框
    public void MyMsgBoxShow(string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1, MyEnum tabMyEnum)
    {   
        // Shows the custom box with the given texts and remembers which mode it was opened for;
        // its two buttons are handled by name in the mediator.
        MyMsgBox.SetActive(true);
        MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
        MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
        MsgBoxLabel.text =MsgBoxLabel1;
        this.myEnum = tabMyEnum;
    }
}
