/*
 * Drives the arena (PvP) screen. It shows the player's rank, remaining challenges and defence
 * lineup, loads a rival list from the server and fills the rival slots sorted by jjcRank. It also
 * opens panels for the top ranking, revenge records, rules and a rival's detail view. The static
 * UiGameInfo.GAME_STATE is set to 5 while a server request is pending and back to 0 in its
 * callback, and several entry points return early unless it allows a new request. Both a challenge
 * and a revenge end by putting the target in Global.ChallengeRole and sending "OPEN_EMBATTLE".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Linq;

public class ArenaManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the latest instance; rival slots and ranking rows call back into this screen
	/// through it.
	/// </summary>
	public static ArenaManager Instance = null;

	/// <summary>
	/// When true, the next OnEnable reloads the rival list whatever its age, then clears the flag.
	/// </summary>
	public static bool refresh;

	void Awake(){
		Instance = this;
	}

	#region 排行榜功能按钮

	[Header(" -------------------- Main View -------------------- ")]
	public GameObject MainViewGO;

	[Header(" --------------------主界面功能按钮 --------------------")]
	public UIButton[] ArenaBtns;

	[Header(" --------------------左侧玩家信息 --------------------")]
	public UILabel MyRankingUiLabel;
	public UILabel MyChallengeTimeUiLabel;

	[Header(" --------------------右侧挑战角色信息 --------------------")]
	public ChallengeRoleManager[] ChallengeRoles;

	[Header(" --------------------玩家信息 --------------------")]
	public DefendCardManager[] DefendCards;

	#endregion

	#region 挑战对手头像信息

	[Header(" --------------------Surface Info View--------------------")]
	public GameObject SurfaceInfoGO;
	public SurfaceHeroInfoManager[] SurfaceHeroInfo;
	public UILabel[] SurfaceLabels;
	public UISprite SurfaceRoleIconSprite;
	public GameObject SurfaceCloseGO;

	#endregion

	#region 排行榜按钮，现实,隐藏

	[Header(" -------------------- Ranking View -------------------- ")]
	public GameObject RankingGO;
	public GameObject RankingPrefab;
	public UIGrid	  RankingUiGrid;
	public UIButton	  RankingCloseBtn;
	// 缓存对手名字和信息
	Dictionary<int,Role> PvPAroundDictionary;

	#endregion
	
	#region 复仇记录按钮，现实，隐藏

	[Header(" -------------------- Record View -------------------- ")]
	public GameObject RecordGO;
	public GameObject RecordPrefab;
	public UIGrid     RecordUiGrid;
	public UIButton	  RecordCloseBtn;

	#endregion
	
	#region 规则介绍按钮，现实，隐藏

	[Header(" -------------------- Rule View  -------------------- ")]
	public GameObject RuleGO;
	public UILabel RuleUiLabel;
	public UIButton RuleCloseBtn;

	#endregion

	/// <summary>
	/// Server time at which the rival list last arrived; InitMainView compares it with the
	/// estimated current server time to decide if the list is stale.
	/// </summary>
	private DateTime dataServerTime;

	/// <summary>
	/// Last rival list from the server; it stays null until the first load, which is why the first
	/// OnEnable always requests one.
	/// </summary>
	private Dictionary<int, Role> PvPRivalDic;

	/// <summary>
	/// Buttons are wired once here, while the view data is refreshed on every OnEnable.
	/// </summary>
	void Start () {

		// 主界面功能按钮
		InitMainViewBtns();

		EventDelegate.Add(RankingCloseBtn.onClick, ClickRankingClose);
		EventDelegate.Add(RecordCloseBtn.onClick,  ClickRecordClose);
		EventDelegate.Add(RuleCloseBtn.onClick,    ClickRuleClose);

		UIEventListener.Get(SurfaceCloseGO).onClick = ClickSurfaceClose;
	}
	
	/// <summary>
	/// Runs each time the screen is shown: it refreshes the labels and maybe the rivals, then puts
	/// the game in PvP challenge mode, replacing any REVENGE mode left by AgainCallback.
	/// </summary>
	void OnEnable(){
		InitMainView();

		SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
		GameManager.GAMEMODE = GameManager.GameMODE.PVP;
	}

	void ClickSurfaceClose(GameObject go){
		AudioTool.PlaySound("Ui_button.mp3");

		CloseSurfaceInfoGO();
	}

	void ClickRuleClose(){
		AudioTool.PlaySound("Ui_button.mp3");

		CloseRuleGO();
	}

	void ClickRecordClose(){
		AudioTool.PlaySound("Ui_button.mp3");

		CloseRecordGO();
	}

	void ClickRankingClose(){
		AudioTool.PlaySound("Ui_button.mp3");

		CloseRankingGO();
	}

	#region MainView
	/// <summary>
	/// The labels always come from the cached local role. The rival list is fetched only on the
	/// first show, when refresh is set, or when at least 30 minutes of estimated server time have
	/// passed.
	/// </summary>
	private void InitMainView(){

		// 主界面UI 初始化设置
		SetMainViewInfo(UIDataManager.Instance.role.RoleInfo.jjcRank.ToString(),UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString(),
		                UIDataManager.Instance.role);
		// 右侧挑战对象, icon

		if(PvPRivalDic == null || refresh){
			GetPvPRivalList();
			refresh = false;
		}else {
			// Estimates the current server time as serverTicks plus the local UTC time elapsed
			// since localTicks. Example: 35 minutes elapsed locally and dataServerTime equal to
			// serverTicks give dd = 35 minutes, so a reload happens.
			var tt = new DateTime( (DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks ) 
			   + UIDataManager.Instance.serverTicks);
			var dd = tt - dataServerTime;
			// hasRespvpList is set before the request, so this stale-list reload is not repeated
			// while it stays true; this class never resets it.
			if(dd.TotalMinutes >= 30 && BattleMediator.Instance.hasRespvpList == false){
				BattleMediator.Instance.hasRespvpList = true;
				GetPvPRivalList();
			}
		}
	}

	// 获取PVP挑战对手列表
	private void GetPvPRivalList(){
		// Shows the loading indicator and marks a request as pending; the success callback undoes
		// both.
		UITool.ShowLoading(true);
		UiGameInfo.GAME_STATE = 5;
		Cmds1.GetPvPRivalList(data=>{
			Debug.Log(" -------------------- 获取PVP对手列表 -------------------- kxr ");
			PvPRivalDic = data;
			SetChallengeRoles(PvPRivalDic);
			UiGameInfo.GAME_STATE = 0;
			// The timestamp is the serverTicks value held when the reply arrives, not adjusted for
			// local elapsed time.
			dataServerTime = new DateTime( UIDataManager.Instance.serverTicks );
			UITool.ShowLoading(false);
		}, null);
	}

	// 获取 攻防挑战附近路人列表
	private void GetPvPAroundCallback(Dictionary<int,Role> list){
		// Caches the nearby list, then requests random roles, which TestGetPvPRivalListCallback
		// displays; a null list ends the chain here.
		if(list != null){
			PvPAroundDictionary = list;
			Cmds1.RandomHelpRoles(TestGetPvPRivalListCallback, null);
		}
	}

	// 测试用， 第一次进入挑战界面，获取随机 8个人，点击对战才算 挑战成功
	private void TestGetPvPRivalListCallback(List<Role> list){

		// With revenge records present, each random role is added the first time some record's
		// thisRoleID differs from its _id, and Contains keeps it from being added twice.
		if(UIDataManager.Instance.role.jjcInfoList != null 
			&& UIDataManager.Instance.role.jjcInfoList.Count != 0){
			
			List<Role> mlist = new List<Role>();
			foreach(var kv in UIDataManager.Instance.role.jjcInfoList.Values){
				foreach(var dd in kv){
					foreach(Role role in list){
						if(mlist.Contains(role)){
							continue;
						}
						if(!dd.Value.thisRoleID.Equals(role._id)){
							mlist.Add(role);
						}
					}
				}
			}
			// Lowest jjcRank first, so that role fills slot 0.
			mlist = mlist.OrderBy(role=>role.RoleInfo.jjcRank).ToList();
			SetChallengeRoles(mlist);
			Debug.Log("mlist.Count: "+ mlist.Count);
		}else{
			list = list.OrderBy(role=>role.RoleInfo.jjcRank).ToList();
			SetChallengeRoles(list);
			Debug.Log("list.Count: " + list.Count);
		}

		// Clears the pending state set by whoever started this request chain.
		UiGameInfo.GAME_STATE = 0;
		UITool.ShowLoading(false);
	}

	// 主界面 功能按钮初始化   规则，排行等
	private void InitMainViewBtns(){
		// ArenaBtns must hold at least four buttons in this order: rules, ranking, revenge
		// records, lineup setup.
		EventDelegate.Add (ArenaBtns [0].onClick, ClickRuleBtn);
		EventDelegate.Add (ArenaBtns [1].onClick, ClickRankingBtn);
		EventDelegate.Add (ArenaBtns [2].onClick, ClickRecordBtn);
		EventDelegate.Add (ArenaBtns [3].onClick, ClickSetCardsBtn);
	}

	// 点击规则按钮
	private void ClickRuleBtn(){
		AudioTool.PlaySound("Ui_button.mp3");

		ShowRuleGO();
	}

	// 点击排行按钮
	private void ClickRankingBtn(){
		AudioTool.PlaySound("Ui_button.mp3");

		ShowRankingGO();
	}

	// 点击复仇按钮
	private void ClickRecordBtn(){
		AudioTool.PlaySound("Ui_button.mp3");

		ShowRecordGO();
	}

	// 点击攻防队伍设置
	private void ClickSetCardsBtn(){
		AudioTool.PlaySound("Ui_button.mp3");
		// Marks the embattle screen as editing the defence lineup before the notification opens
		// it.
		UiEmbattle.IsDefence = true;
		Debug.Log("调整阵型!");
		Facade.Instance.SendNotification("OPEN_EMBATTLE");
	}

	// 排名
	private void SetMyRankingUiLabel(string ranking){
		MyRankingUiLabel.text = ranking;
	}

	// 挑战次数
	private void SetMyChallengeTimeUiLabel(string time){
		// Shows the remaining count against a fixed 5, e.g. "3 / 5".
		MyChallengeTimeUiLabel.text = time + " / 5";
	}

	// 挑战对手List
	private void SetChallengeRoles(Dictionary<int,Role> list) {

		// Null rivals are skipped, the rest are sorted by jjcRank and put in the slots. With fewer
		// rivals than slots, the trailing slots keep what they showed before.
		List<Role> mlist = new List<Role>();

		foreach(Role role in list.Values){
			if(role == null){
				Debug.Log(" -------------------- 挑战对手Dictionary的list Role有null --------------------");
				continue;
			}

			mlist.Add(role);
		}

		mlist = mlist.OrderBy(role=>role.RoleInfo.jjcRank).ToList();

		// The count used is min(rivals, slots); e.g. 8 rivals and 4 slots fill slots 0–3 and drop
		// the other four.
		if(mlist.Count > ChallengeRoles.Length){
			for (int i = 0, m = ChallengeRoles.Length; i < m; i++) {
				ChallengeRoles[i].SetChallengeRoleInfo(mlist[i]);
			}
		}else{
			for (int i = 0, m = mlist.Count; i < m; i++) {
				ChallengeRoles[i].SetChallengeRoleInfo(mlist[i]);
			}
		}

		mlist.Clear();
		mlist = null;
	}

	// 测试用， 第一次进入挑战界面，获取随机 8个人
	private void SetChallengeRoles(List<Role> list) {

		// A null or empty list leaves every slot unchanged; this overload does not sort, so
		// callers sort first.
		if(list == null){
			Debug.Log(" -------------------- 测试用,随机路人 list is null -------------------- kxr ");
			return;
		}else{
			if(list.Count == 0){
				Debug.Log(" -------------------- 测试用,随机路人 list count is 0 -------------------- kxr ");
				return;
			}
		}

		Debug.Log(" -------------------- 测试用,随机路人 list count  -------------------- kxr " + list.Count);

		if(ChallengeRoles.Length < list.Count) {
			for (int i = 0; i < ChallengeRoles.Length; i++) {
				ChallengeRoles[i].SetChallengeRoleInfo(list[i]);
			}
		} else {
			for (int i = 0; i < list.Count; i++) {
				ChallengeRoles[i].SetChallengeRoleInfo(list[i]);
			}
		}
	}

	// 挑战，点击对手
	public void ChallengeBtn (Role role)
	{

		// Checks run in order: no target, then no challenges left; only then is the rival's lineup
		// fetched.
		if(role == null){
			Debug.Log("-------------------- challenge role is null! --------------------- kxr ");
			return;
		}
		
		if(UIDataManager.Instance.role.RoleInfo.LeftJJCNum<1)
		{
			//如果挑战次数不够，弹出提示框，并关闭弹出窗.
			UITool.ShowMsgBox("剩余挑战次数为0");
			Debug.Log("-------------------- 剩余挑战次数为0 ! --------------------- kxr ");
			return;
		}
		
		// The callback stores the rival and its lineup in globals before OPEN_EMBATTLE so the
		// embattle screen can read the enemy side.
		Cmds1.GetRoleZhen(role._id, zhenconfig=>{

			Global.ChallengeRole = role;
			DataSource.CurrentEnemyZhen = zhenconfig;
			Global.ChallengeRoleZhenConfig = zhenconfig;

			Debug.Log("挑战" + role.Nick);
			SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
			// 区分 这个是 挑战
			Facade.Instance.SendNotification("OPEN_EMBATTLE");

		}, null);
	}

	// 一次性设置界面，右侧编队为 左侧编队，左右侧 头像，姓名，排名
	private void SetMainViewInfo(string ranking, string challengeTime, Role role)
	{
		SetMyRankingUiLabel(ranking);
		SetMyChallengeTimeUiLabel(challengeTime);
		SetDefendCards(role);
	}

	public void ShowMainViewGO(){
		NGUITools.SetActive(MainViewGO, true);
	}

	public void CloseMainViewGO() {
		NGUITools.SetActive(MainViewGO, false);
	}
	#endregion

	#region PlayerView

	/// <summary>
	/// Fills the defence cards. The first source with content wins: team 2 if any slot has a hero,
	/// then team 1, then the first wave of role.DefaultZhen, and last a lineup fetched from the
	/// server.
	/// </summary>
	private void SetDefendCards(Role role) {
		if(role == null){
			Debug.Log(" -------------------- 自己的防守阵容,角色信息role is null -------------------- kxr ");
			return;
		}

		// 显示防守阵容，以前的规则是攻防阵容为 队伍2， 队伍2 没有武将位时用队伍1补，如果队伍1不完整，空缺处显示空白卡片。
		//现在防守阵容改为，如果队伍2 有队员就实际显示，如果没有就将队伍1的队员补上，剩余空位用空白卡片补齐。

		if (role.DefaultZhen.Waves == null) {
			Debug.Log (" -------------------- role.DefaultZhen.Waves is null -------------------- kxr ");
		}

		var battleConfigs = UIDataManager.Instance.GetBattleConfig(2);

		// A null team 2 list is treated like an empty team and falls back to team 1.
		if(battleConfigs == null || CheckTeamIsNull(battleConfigs))
		{
			//队伍2为空执行本操作
			Debug.LogError(" --------------------UIDataManager.Instance.GetBattleConfig(2) is null -------------------- tmq ");
			battleConfigs = UIDataManager.Instance.GetBattleConfig(1);
		}

		// Every card is blanked first so that slots without a hero show an empty card.
		if (battleConfigs != null  && battleConfigs.Count  != 0){
			foreach(var card in DefendCards){
				card.SetDefendCardInfo(string.Empty);
			}
			
			string icon = string.Empty;
			// Config slot i maps to DefendCards[i]; null-hero slots are skipped and stay blank, so
			// positions are kept.
			for (int i = 0, m = battleConfigs.Count ; i < m; i++) {
				if(battleConfigs[i].hero == null)
					continue;
				var heroid = battleConfigs[i].hero.CardId;
				int qual = battleConfigs[i].hero.lvData[battleConfigs[i].hero.CurrQualityIndex].Quality;
				// The sprite name is "C", the card id and then the suffix GetImageInfo returns for
				// the hero's current quality; card id 12 gives "C12" plus that suffix.
				icon = "C" + heroid + DataSource.GetImageInfo(qual);
				DefendCards[i].SetDefendCardInfo(icon);
			}

		}else{
			// The fallback takes the heroes of the first wave in dictionary value order and does
			// not blank the cards first.
			if(role.DefaultZhen.Waves != null && role.DefaultZhen.Waves[0] != null){
				Debug.Log(" -------------------- zhenConfig.Waves[0].Heros.Count  -------------------- kxr " + role.DefaultZhen.Waves[0].Heros.Count);
				string icon = string.Empty;
				List<HeroConfig> ll = new List<HeroConfig>();
				foreach(var config in role.DefaultZhen.Waves[0].Heros.Values){
					ll.Add(config.Hero);
				}
				for (int i = 0; i < ll.Count; i++) {
					icon = "C" + ll[i].CardId + DataSource.GetImageInfo(ll[i].lvData[ll[i].CurrQualityIndex].Quality);
					DefendCards[i].SetDefendCardInfo(icon);
				}
				ll.Clear();
				ll = null;
			}else{
				//根据角色信息找，角色信息返回的 8 格阵容，点击玩家头像，右下角阵容信息为空。
				Cmds1.GetRoleZhen(role._id, zhenConfig=>{
					string icon = string.Empty;
					Debug.Log(" -------------------- zhenConfig.Waves[0].Heros.Count  -------------------- kxr " + zhenConfig.Waves[0].Heros.Count);
					List<HeroConfig> ll = new List<HeroConfig>();
					foreach(var config in zhenConfig.Waves[0].Heros.Values){
						ll.Add(config.Hero);
					}
					for (int i = 0; i < ll.Count; i++) {
						icon = "C" + ll[i].CardId + DataSource.GetImageInfo(ll[i].lvData[ll[i].CurrQualityIndex].Quality);
						DefendCards[i].SetDefendCardInfo(icon);
					}
					ll.Clear();
					ll = null;

				}, null);
			}
		}
	}

	/// <summary>
	/// Returns true when every entry has a null hero, an empty list included; a single hero makes
	/// it false.
	/// </summary>
	private bool CheckTeamIsNull(List<BattleConfig> battleConfigs)
	{
		foreach(var de in battleConfigs)
		{
			if(de.hero != null)
			{
				return false;	
			}
		}
		
		return true;
	}

	// 挑战对手头像信息
	public void ShowSurfaceInfoGO( Role role ){
		// Ignored while any request is pending. State stays 5 until GetRoleZhenCallback or the
		// error handler resets it.
		if(UiGameInfo.GAME_STATE != 0){
			return;
		}
		UiGameInfo.GAME_STATE = 5;


		// The pending state set just above must be undone on this early exit, or later requests
		// would be blocked.
		if(role == null){
			Debug.Log("SurfaceInfo: role is null!");
			UiGameInfo.GAME_STATE = 0;
			return;
		}
		SurfaceLabels[0].text = role.Nick;
		SurfaceLabels[1].text = "Lv:" + role.RoleInfo.Level;
		SurfaceLabels[2].text = "排名:" + role.RoleInfo.jjcRank;
		SurfaceLabels[3].text = "积分:" + role.RoleInfo.jjcScore;
		SurfaceRoleIconSprite.spriteName = "C" 
			                               + role.RoleInfo.HeadCard.CardId 
										   + DataSource.GetImageInfo(role.RoleInfo.HeadCard.lvData[role.RoleInfo.HeadCard.CurrQualityIndex].Quality);

		// The panel is shown only in the callback, after the hero icons are filled.
		Cmds1.GetRoleZhen(role._id, GetRoleZhenCallback, e => UiGameInfo.GAME_STATE = 0);
	}

	/// <summary>
	/// Resets the pending state first, then fills SurfaceHeroInfo from the first wave and makes the
	/// panel visible if hidden.
	/// </summary>
	private void GetRoleZhenCallback (ZhenConfig zhenConfig) {
		UiGameInfo.GAME_STATE = 0;
		Debug.Log ("zhenConfig  ----------------------------------------- " + zhenConfig.Waves [0].Heros.Count);
		Debug.Log ("------------------- zhenConfig.Waves.Count ------------------- kxr " + zhenConfig.Waves.Count);
		string icon = string.Empty;
		List<HeroConfig> ll = new List<HeroConfig> ();

		foreach (var config in zhenConfig.Waves[0].Heros.Values) {
			ll.Add (config.Hero);
		}
		// Hero i goes to SurfaceHeroInfo[i]; entries past the hero count keep their previous
		// icons.
		for (int i = 0, m = ll.Count; i < m; i++) {
			icon = "C" + ll [i].CardId + DataSource.GetImageInfo (ll [i].lvData [ll [i].CurrQualityIndex].Quality);
			SurfaceHeroInfo [i].SetHeroInfo (icon);
		}

		if (!NGUITools.GetActive (SurfaceInfoGO)) {
			NGUITools.SetActive (SurfaceInfoGO, true);
		}
		ll.Clear ();
		ll = null;
	}

	// 将数据设置到信息界面
	public void ShowSurfaceInfoGO( string nick, int level, string ranking, string winnum, string iconId, List<HeroConfig> heros){
		// Fills the panel directly, with no server call and no GAME_STATE check, and shows a win
		// count where the other overload shows a score.
		if(!NGUITools.GetActive(SurfaceInfoGO)){
			NGUITools.SetActive(SurfaceInfoGO, true);
		}

		SurfaceLabels[0].text = nick;
		SurfaceLabels[1].text = "Lv:" + level;
		SurfaceLabels[2].text = "排名:" + ranking;
		SurfaceLabels[3].text = "胜利场数:"+ winnum;
		SurfaceRoleIconSprite.spriteName = iconId;

		// Shows at most 5 heroes, or fewer if the list is shorter.
		for(int i=0;i<5 && i<heros.Count;i++){
			SurfaceHeroInfo[i].SetHeroInfo("C" + heros[i].CardId + DataSource.GetImageInfo(heros[i].lvData[heros[i].CurrQualityIndex].Quality));
		}
	}

	public void CloseSurfaceInfoGO(){
		NGUITools.SetActive(SurfaceInfoGO, false);
	}

	#endregion

	#region Ranking
	// 显示排行榜预制
	public void ShowRankingGO(){
		// Only one ranking request at a time; GetPvPTop10Callback clears the state and the loading
		// indicator.
		if(UiGameInfo.GAME_STATE != 0){
			Debug.Log("排行榜通信中");
			return;
		}
		UiGameInfo.GAME_STATE = 5;
		Cmds1.GetPvPTop10(GetPvPTop10Callback, null);

		UITool.ShowLoading(true);

	}

	private void GetPvPTop10Callback(Dictionary<int, Role> dictionary){
		UiGameInfo.GAME_STATE = 0;
		UITool.ShowLoading(false);

		if(!NGUITools.GetActive(RankingGO)){
			NGUITools.SetActive(RankingGO, true);
		}

		InstanceRankingPrefab(dictionary);
	}

	//  隐藏排行榜预制
	private void CloseRankingGO(){
		if(NGUITools.GetActive(RankingGO)){
			NGUITools.SetActive(RankingGO, false);
		}
	}

	// 实例化排行榜prefab
	private void InstanceRankingPrefab(List<Role> rankingInfos){

		// Adds one new row under the grid per role on every call, without reusing existing rows.
		if(rankingInfos.Count == 0){
			return;
		}

		Transform nowTransform = RankingUiGrid.transform;

		GameObject temp = null;
		RankingManager script = null;
		for (int i = 0, m = rankingInfos.Count; i < m; i++) {
			temp = Instantiate(RankingPrefab)as GameObject;
			temp.name = rankingInfos[i]._id;
			temp.transform.parent = nowTransform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			
			script = temp.GetComponent<RankingManager>();
			script.SetRankingInfo(rankingInfos[i]);
		}
		
		RankingUiGrid.repositionNow = true;
	}

	// 实例化排行榜
	private void InstanceRankingPrefab(Dictionary<int, Role> dictionary){

		// An empty dictionary leaves the existing rows as they are.
		if(dictionary.Count == 0){
			return;
		}

		Transform nowTransform = RankingUiGrid.transform;

		// The first fill creates one row per entry. Later fills reuse the existing rows in child
		// order, so the grid must hold at least as many rows as entries.
		if(nowTransform.childCount == 0){
			GameObject temp = null;
			RankingManager script = null;
			foreach(var de in dictionary){
				Debug.Log("id: " + de.Value._id + " - nick: " + de.Value.Nick);
				temp = Instantiate(RankingPrefab)as GameObject;
				temp.name = de.Key.ToString();
				// Single-digit keys get a leading zero, so key 3 is named "03" and keys 1–99 keep
				// numeric order when the names are compared as text.
				if(temp.name.Length < 2){
					temp.name = "0"+temp.name;
				}
				temp.transform.parent = nowTransform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				
				script = temp.GetComponent<RankingManager>();
				script.SetRankingInfo(de.Value);
			}
		}else{
			int index = 0;
			RankingManager[] scripts = nowTransform.GetComponentsInChildren<RankingManager>();
			foreach(var de in dictionary){
				scripts[index].name = de.Key.ToString();
				if(scripts[index].name.Length < 2){
					scripts[index].name = "0" + scripts[index].name;
				}
				scripts[index].SetRankingInfo(de.Value);
				index = index + 1;
			}
		}
		
		// Asks the NGUI grid to lay out its children again.
		RankingUiGrid.repositionNow = true;
	}

	#endregion

	#region Record

	// 显示生成的复仇记录预制
	public void ShowRecordGO () {
		// Returns if the panel is already open, so the records are rebuilt only when it opens.
		if (NGUITools.GetActive (RecordGO)) {
			return;
		}
		NGUITools.SetActive (RecordGO, true);
		if (UIDataManager.Instance.role.jjcInfoList != null) {
			// Flattens the nested jjcInfoList into keys 0, 1, 2…; e.g. inner dictionaries of 2 and
			// 3 records give keys 0–4 in enumeration order.
			Dictionary<int, JjcSaveConfig> allRecords = new Dictionary<int, JjcSaveConfig> ();
			int recordKey = 0;
			foreach (Dictionary<int, JjcSaveConfig> values in UIDataManager.Instance.role.jjcInfoList.Values) {
				if (values == null) {
					continue;
				}
				foreach (var de in values) {
					allRecords [recordKey] = de.Value;
					recordKey = recordKey + 1;
				}
			}
			InstanceRecordPrefab (allRecords);
		}
	}
	
	//  隐藏复仇记录预制
	public void CloseRecordGO () {
		if (NGUITools.GetActive (RecordGO)) {
			NGUITools.SetActive (RecordGO, false);
		}		
	}
	/// <summary>
	/// This overload only logs the target.
	/// </summary>
	public void AgainBtnDelegate(Role role){
		Debug.Log("向 " + role.Nick + " 复仇!");
	}

	public void AgainBtnDelegate(JjcSaveConfig jjcSaveConfig){
		// Returns while a request is pending; AgainCallback resets the state to 0.
		if(UiGameInfo.GAME_STATE == 5){
			Debug.Log("正在连接服务器!");
			return;
		}
		UiGameInfo.GAME_STATE = 5;

		Debug.Log("向 " + jjcSaveConfig.thisRoleID + "发起复仇!");
		Cmds1.SearchRoleById(jjcSaveConfig.thisRoleID, AgainCallback, null);
	}

	private void AgainCallback (Role role) {
		if (UiGameInfo.GAME_STATE == 5) {
			UiGameInfo.GAME_STATE = 0;
		}
		
		if (role == null) {
			Debug.Log ("get role from id. role is null!");
			return;
		}

		Global.ChallengeRole = role;
		// Sets REVENGE mode so the fight is treated as a revenge; OnEnable switches back to PVP
		// the next time the screen is shown.
		GameManager.GAMEMODE = GameManager.GameMODE.REVENGE;

		CloseRecordGO();

		SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
		// 区分，这个是 挑战 复仇
		Facade.Instance.SendNotification("OPEN_EMBATTLE");
	}

	private void InstanceRecordPrefab( Dictionary<int, JjcSaveConfig> dictionary ){
		if ( dictionary == null ) {
			Debug.Log ("JjcSaveConfig dictionary is null");
			return;
		}
		if (dictionary.Count == 0) {
			Debug.Log("没有复仇对象!");
			return;
		}
		Transform nowTransform = RecordUiGrid.transform;
		
		GameObject temp = null;
		RecordManager script = null;

		// Existing rows are reused. Missing ones are created, active surplus rows are destroyed,
		// and then all rows are renamed and refilled in order.
		RecordManager[] scripts = nowTransform.GetComponentsInChildren<RecordManager>();
		if(scripts.Length == 0) {
			foreach (var de in dictionary) {
				temp = Instantiate (RecordPrefab)as GameObject;
				temp.name = de.Value.thisRoleID;
				temp.transform.parent = nowTransform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;

				script = temp.GetComponent<RecordManager>();
				script.SetRecordInfo (de.Value);
			}
		} else {
			int index = 0;
			if(scripts.Length < dictionary.Count) {
				for (int i = scripts.Length; i < dictionary.Count; i++) {
					temp = Instantiate( RecordPrefab )as GameObject;
					temp.transform.parent = nowTransform;
					temp.transform.localPosition = Vector3.zero;
					temp.transform.localScale = Vector3.one;
				}
			} else if(scripts.Length > dictionary.Count) {
				for (int i = dictionary.Count; i < scripts.Length; i++) {
					Debug.Log("i: "+i);
					if(scripts[i] != null && NGUITools.GetActive(scripts[i])) {
						NGUITools.Destroy(scripts[i].gameObject);
					}
				}
			}
			// Queried again so that the rows just created are included.
			scripts = nowTransform.GetComponentsInChildren<RecordManager>();
			foreach (var de in dictionary.Values) {
				scripts[index].name = de.thisRoleID;
				scripts [index].SetRecordInfo (de);
				index = index + 1;
			}
		}
		
		RecordUiGrid.repositionNow = true;
	}

	#endregion

	#region Rule

	public void ShowRuleGO () {
		if (!NGUITools.GetActive (RuleGO)) {
			NGUITools.SetActive (RuleGO, true);
		}

		// Passing null leaves RuleUiLabel with the text it already has.
		SetRuleUiLabel (null);
	}
	
	public void CloseRuleGO () {
		if (NGUITools.GetActive (RuleGO)) {
			NGUITools.SetActive (RuleGO, false);
		}		
	}

	/// <summary>
	/// Only non-empty content replaces the label text.
	/// </summary>
	private void SetRuleUiLabel (string content = null) {
		if (!string.IsNullOrEmpty (content)) {
			RuleUiLabel.text = content;
		}
	}

	#endregion

}
