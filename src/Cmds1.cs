/*
 * Exposes game server calls as static methods, each taking a typed success callback and an
 * optional error callback. Device login runs its own coroutine: it builds a GET request, checks
 * reachability, polls until the request finishes, then decodes a Base64 body into a User and
 * stores it in Global.CurrentUser. Most other methods pack their inputs into a single payload (an
 * int, a delimited string or an object) and hand it, with an ExchangeMethod value and the shared
 * Mono host, to ConvertHelper1.ExchangeData. The Mono property lazily creates one persistent
 * GameObject, so this static class can start coroutines and hand ExchangeData a host. GetHeroInfo
 * is the exception: it reads PlayerPrefs instead of the network.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
public static class Cmds1 { //web api 方法类
    /// <summary>
    /// Empty component type. AddComponent needs a concrete MonoBehaviour type, and the instance it
    /// returns is what coroutines are started on.
    /// </summary>
    private class CoroutineHost : MonoBehaviour { }
    /// <summary>
    /// Cached coroutine host, shared by every network call in this class. Unity's overloaded ==
    /// reports a destroyed component as null, so if the host object is destroyed the getter builds
    /// a new one instead of returning a dead reference.
    /// </summary>
    private static MonoBehaviour _mono;
    /// <summary>
    /// Read this property before any coroutine work; the first read creates the host as a side
    /// effect.
    /// </summary>
    public static MonoBehaviour Mono //用于启动协程
    {
        get {
            // Also true after the host has been destroyed, not just on the first access, so a
            // replacement GameObject is created in that case.
            if (_mono == null) {
                GameObject obj = new GameObject("CmdStaticObject");
                // Keeps the host alive across scene loads, so coroutines running on it are not
                // stopped when the current scene unloads.
                GameObject.DontDestroyOnLoad(obj);
                // The returned component is cached below. Later reads reuse it rather than adding
                // more components or objects.
                MonoBehaviour mono = obj.AddComponent<CoroutineHost>();
                _mono = mono;
            }
            return _mono;
        }
    }
    /// <summary>
    /// 设备号登录
    /// </summary>
    public static void LoginByDevice(string account, Action<User> callback, Action<string> error){
		
		// Calling Login only builds the iterator; StartCoroutine drives it frame by frame. This
		// method returns at once, and the result arrives later through callback or error.
		Mono.StartCoroutine(Login(account, callback,error));
	}
	//帐号服务器登录
	static IEnumerator Login(string account, Action<User> callback, Action<string> error){
		
		// The account string is appended to the path as given. The request object is built before
		// the reachability check, so it exists even when it is never sent.
		HTTP.Request request = RequestHelper.NewRequest(RequestType.GET,Global.ServerSource, "api/user2/LoginByDevice/" + account);
		
		// With no connectivity the coroutine reports through error and ends without sending
		// anything. If error is null, the caller gets no signal at all.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			
			if(error != null) error("无网络可用");
			
		}else{
			// Send starts the transfer; completion is then detected by polling isDone rather than
			// by a callback.
			request.Send();
			
			// Yields once per frame until the request finishes. The loop has no timeout of its
			// own, so it ends only when isDone becomes true.
			while (!request.isDone)
				yield return null;

			// Three outcomes follow. A null response is treated as a connection failure. Status
			// 200 is decoded as a user. Any other status goes to error with the response body
			// appended, and is dropped silently when error is null.
			HTTP.Response response = request.response;

			if(response == null){

				// When the caller supplied no error handler, the same message is shown to the
				// player through UITool's floating message instead.
				if(error != null) error("网络连接错误，请确保您在稳定的网络。");

                else UITool.ShowFloatMsg("网络连接错误，请确保您在稳定的网络。");

            }else if (response.status == 200) {
				
				Debug.Log("response: " + response.Text);
				
				// The success body is Base64 text. ConvertHelper1 turns it back into a User, the
				// same decoder that GetHeroInfo uses for locally stored data.
				User user = ConvertHelper1.DeserializeFromBase64String<User> (response.Text);

				
				Debug.Log("user id: " + user._id);
				
				// Stored globally before the callback runs, so code inside the callback can
				// already read Global.CurrentUser.
				Global.CurrentUser = user;
				
				// The callback is invoked without a null check, so callers must pass one.
				callback(user);
				
			}else  if(error != null) error("出错了~T_T~:" + response.Text);

		}
	}

	/// <summary>
	/// 获取角色信息
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void GetRoleInfo(string userId,Action<Role> callback, Action<string> error = null)
	{
        Debug.Log("devuser:" + "参数useid:" + userId);
        // The user id goes across unchanged as the whole payload.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetRoleInfo, userId, callback, error);
	}
	
	public static void MakeNick(string nick, string sex, Action<string> callback, Action<string> error = null)//设置sex指定性别
	{
        // Sex travels inside the nick payload, comma-joined after it. For example, nick "Ann" and
        // sex "1" become "Ann,1".
        nick = nick+","+sex;

        Debug.Log("devuser:" + "参数nick:" + nick);
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.MakeNick, nick, callback, error);
	}

    /// <summary>
    /// 领取初始卡牌
    /// </summary>
    public static void SelectInitCard(int selected, Action<Role> callback, Action<string> error = null) {

        // The selected value is sent as a plain int with no local range check.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.SelectInitCard, selected, callback, error);
	}

	public static void GetNewCardPrices(Action<Dictionary<GetNewCardType,PriceConfig>> callback,Action<string> error = null)
	{
		// The 0 is a filler payload for a request that needs no input. Other no-input calls below
		// pass 0 or string.Empty in the same way.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetNewCardPrices,0, callback, error);
	}

	//get new card 抽卡
	public static void GetNewCard(GetNewCardType type,Action<RewardConfig> callback,Action<string> error = null)
	{
		// The enum value itself is the payload.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetNewCard, type, callback, error);
	}

	//升级
	public static void UpgradeCard(UseCards1 useCards,Action<RewardConfig> callback, Action<string> error = null)
	{
		
		// Upgrade and evolve send the same UseCards1 shape and the same RewardConfig result type.
		// Only the ExchangeMethod value tells them apart.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.UpgradeCard, useCards, callback, error);
	}
	//进化
	public static void EvolveCard(UseCards1 useCards,Action<RewardConfig> callback, Action<string> error = null)
	{
		// Same payload as UpgradeCard, routed to the evolve method.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.EvolveCard, useCards, callback, error);
	}
	//活得图
	public static void GetStageInfo(int chapter, int stage, Action<ZhenConfig> callback, Action<string> error = null)
	{
		Debug.Log("devuser:" + "参数chapter:"+chapter+"-----stage:"+stage);
		// Chapter and stage are packed into one int as chapter*100+stage. Chapter 3, stage 7 gives
		// 307. The packing stays unambiguous only while stage is between 0 and 99; stage 100 of
		// chapter 3 would equal stage 0 of chapter 4.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetStageInfo, chapter*100+stage, callback, error);
	}
	//shop
	public static void GetShopList(Action<List<ShopConfig>> callback,Action<string> error = null)
	{
		// No input is needed, so 0 stands in as the payload.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ShopItemList, 0, callback, error);
	}

	public static void GetShopVIPList(Action<List<ShopConfig>> callback,Action<string> error = null)
	{
		// Same request shape as GetShopList, sent to the VIP list method.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ShopVIPList, 0, callback, error);
	}

	public static void  BuyShopItem(string itemId,Action<RewardConfig> callback,Action<string> error = null)//参数为要购买的圣亶Id
	{
		// The item id string is the whole payload. The result is a RewardConfig, whereas the VIP
		// purchase below returns a RoleInfo.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ShopItemBuy,itemId, callback, error);
	}

	public static void BuyShopVIP(string itemId,Action<RoleInfo> callback,Action<string> error = null)
	{
		// Same shape as BuyShopItem but sent to the VIP method, with a RoleInfo result.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ShopVIPBuy,itemId, callback, error);
	}
	public static void GetLevelData(Action<List<LevelDataConfig>> callback,Action<string> error = null)
	{
		// string.Empty serves as the payload because this request takes no input.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetLevelData,string.Empty, callback, error);
	}

	/// <summary>
	/// 调试用
	/// </summary>
	public static void DebugGetSpecificCard(string heroName, int qualityIndex, int level, Action<Role> callback, Action<string> error = null)
	{
		// The three values are joined with underscores. For example, hero name "A", quality 2 and
		// level 10 become "A_2_10".
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.DebugGetSpecificCard,string.Format("{0}_{1}_{2}",heroName,qualityIndex,level), callback, error);
	}

	/// <summary>
	/// 前端不知道副助位置，因为副助随时可能变化，此传参方式，只有副助时候和正常升级时用，
	///正常升级时后面的MaterialCards不填。
	/// </summary>
	public static void AssignAide(int majorCardIndex, int materialCardIndex, Action<Role> callback, Action<string> error = null)
	{
		// The payload uses UseCards, not the UseCards1 type used by upgrade and evolve. It names
		// the major card and a one-element material list holding the aide's card index.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.AssignAide, new UseCards(){MajorCard = majorCardIndex, MaterialCards = new List<int>(){materialCardIndex}}, callback, null);
	}

	public static void RelieveAide(int majorCardIndex, Action<Role> callback, Action<string> error = null)
	{
		// Sent under ExchangeMethod.AssignAide, the same as assigning. This request differs only
		// in leaving MaterialCards at its default.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.AssignAide, new UseCards(){MajorCard =  majorCardIndex}, callback, null);
	}
	/// <summary>
	/// 挑战胜利
	/// </summary>
	public static void Win(WinInfo winInfo,Action<RewardConfig> callback,Action<string> error = null)
	{
		Debug.Log("win  devuser:" + "参数chapter:"+winInfo.Chapter+"-----stage:"+winInfo.Stage+"------star:"+winInfo.Star);
		// The WinInfo object goes across whole. Chapter, stage and star are logged first.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.Win,winInfo, callback, error);
	}

	//设置头像
	public static void SetHeadCard(string cardId,Action<RoleInfo> callback, Action<string> error = null)
	{
		// The card id string is the payload. The updated RoleInfo comes back through callback.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.SetHeadCard, cardId, callback, error);
	}
	//test error
	public static void TestError(Action<string> callback, Action<string> error = null){

		// Sends an empty payload to the error-test method. Any failure surfaces through error, if
		// one is given.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ErrorTest, string.Empty, callback, error);

	}

	/// <summary>
	/// 获取所有英雄列表（图鉴）
	/// </summary>
	public static void GetAllHeroes(Action<List<HeroConfig>> callback, Action<string> error = null){

		// Empty payload. The full hero list comes back in one response.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.AllHeroes, string.Empty, callback, error);

	}

	/// <summary>
	/// 获取单个英雄详细资料（图鉴）
	/// </summary>
	public static void GetHeroInfo(string heroId,Action<HeroConfig> callback, Action<string> error = null){

        // Reads local PlayerPrefs only, with heroId as the key and a Base64-encoded HeroConfig as
        // the value. On a hit, callback runs synchronously before this method returns. On a miss,
        // error gets a "no local data" message, or nothing happens if error is null.
        if(PlayerPrefs.HasKey(heroId))callback(ConvertHelper1.DeserializeFromBase64String<HeroConfig>(PlayerPrefs.GetString(heroId)));
        else if(error!=null) error("本地无资料");

	}

	/// <summary>
	/// 随机生成战斗中的不同阵容卡牌（玩家以及随机npc的卡牌数据）
	/// </summary>
	public static void RandomHelpRoles(Action<List<Role>> callback, Action<string> error = null){

		// Empty payload. The server chooses the roles, and the client receives the whole list.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.RandomHelpRoles, string.Empty, callback, error);

	}

	/// <summary>
	/// 设置教程步骤
	/// </summary>
	public static void SetTutorialStep(int step, Action<int> callback, Action<string> error = null){

		// The step number is sent as an int. The callback receives an int back.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.SetTutorialStep, step, callback, error);

	}
	/// <summary>
	/// 游戏充值列表
	/// </summary>
	public static void GetChargeList(Action<List<ChargeConfig>> callback, Action<string> error = null){
		
		// Empty payload. The returned list supplies the chargeId values that Charge expects.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.ChargeList, string.Empty, callback, error);
		
	}
	/// <summary>
	/// 充值结果（充值用）
	/// </summary>
	public static void Charge(string chargeId,Action<RoleInfo> callback, Action<string> error = null)
	{
		
		// The chargeId string is the whole payload. The updated RoleInfo is returned.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.Charge, chargeId, callback, error);
		
	}

	/// <summary>
	/// 卖卡
	/// </summary>
	public static void SellCards(List<string> bagIndexes,Action<RoleInfo> callback, Action<string> error = null)
	{
		// The list of bag index strings goes across as one payload object.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.SellCards, bagIndexes, callback, error);
	}

	/// <summary>
	/// 战斗
	/// </summary>
	public static void Fight(int chapter,int stage,Action<string> callback, Action<string> error = null)
	{
		
		// Uses the same chapter*100+stage packing as GetStageInfo. Chapter 2, stage 15 gives 215.
		ConvertHelper1.ExchangeData(Mono,  ExchangeMethod.Fight, chapter*100 + stage, callback, error);
	}
	//alltypeskildes
	public static void GetAllSkillDesc(Action<Dictionary<string,string>> callback, Action<string> error = null){
		
		// Filler payload 0. The result maps string keys to description strings.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetAllSkillDesc, 0, callback, error);
	}

	//天赋升级
	//参数 对应路索引，从0开始
	public static void TalentUpgrade(int talentLine,Action<RewardConfig> callback, Action<string> error = null)
	{
		
		// talentLine is a zero-based index and is sent as the int payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.TalentUpgrade, talentLine, callback, error);
	}
	//升级英雄技能
	//参数 英雄Id
	//返回结果：升级所需的金币
	public static void HeroSkillUpgrade(string heroId,int addLevel, Action<RewardConfig> callback, Action<string> error = null)
	{
		
		// Hero id and level increment are comma-joined. For example, "h1" and 3 become "h1,3".
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.HeroSkillUpgrade, heroId + "," + addLevel, callback, error);
	}

	//查找非好友角色信息
	//参数 Nick
	public static void SearchRole(string otherNick,Action<Role> callback, Action<string> error = null)
	{
		
		// The nick string is the whole payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SearchRole,otherNick, callback, error);
	}

	//获取好友列表
	public static void GetFriendList(Action<FriendBag> callback, Action<string> error = null)
	{
		
		// Filler payload 0. This method and the invite and remove calls below all return the full
		// FriendBag rather than a single change.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetFriendList, 0, callback, error);
	}
	//发出添加好友请求
	//参数 otherId
	public static void SendInvite(string otherId,Action<FriendBag> callback, Action<string> error = null)
	{
		// The other player's id is the payload. The callback receives the updated FriendBag.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SendInvite, otherId, callback, error);
	}
	//接受添加好友请求
	//参数 otherId
	public static void AcceptInvite(string otherId,Action<FriendBag> callback, Action<string> error = null)
	{
		
		// Same payload as SendInvite, sent to the accept method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.AcceptInvite, otherId, callback, error);
	}
	//拒绝添加好友请求
	//参数 otherId
	public static void RefuseInvite(string otherId,Action<FriendBag> callback, Action<string> error = null)
	{
		
		// Same payload as SendInvite, sent to the refuse method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.RefuseInvite, otherId, callback, error);
	}
	//删除好友
	//参数 otherId
	public static void RemoveFriend(string otherId,Action<FriendBag> callback, Action<string> error = null)
	{
		
		// Same payload as SendInvite, sent to the remove method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.RemoveFriend, otherId, callback, error);
	}

	/// <summary>
	/// 获取角色使用阵容信息
	/// </summary>
	public static void GetRoleZhen(string otherId,Action<ZhenConfig> callback, Action<string> error = null)
	{
		// The other role's id string is the payload.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetRoleZhen, otherId, callback, error);
	}

	/// <summary>
	/// 设置默认阵容   
	/// </summary>
	public static void SetDefaultZhen(string zhenConfigStr,int leaderPersition,Action<ZhenConfig> callback, Action<string> error = null)
	{

		// Unlike the comma-joined calls, this payload uses "&" to append the leader position to
		// the lineup string. For example, lineup text "X" and position 2 give "X&2".
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SetDefaultZhen, zhenConfigStr + "&" + leaderPersition, callback, error);
	}

	//副本章节奖励列表
	public static void GetStageList(int chapter,Action<List<ZhenConfig>> callback, Action<string> error = null)
	{

		// The chapter alone is sent as an int, with no stage packed in.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetStageList, chapter, callback, error);
	}

	//碎片合成
	public static void FragmentCombining(string fragmentId,Action<RewardConfig> callback, Action<string> error = null)
	{
		
		// The fragment id string is the payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.FragmentCombining, fragmentId, callback, error);
	}

	//技能等级配置
	public static void GetAllSkillLevel(Action<List<SkillLevelConfig>> callback, Action<string> error = null){
		
		// Empty payload. The whole skill level table is returned as a list.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetAllSkillLevel, string.Empty, callback, error);
	}

	//获取母本
	public static void GetActivityChapterList(Action<List<ZhenConfig>> callback, Action<string> error = null)
	{
		
		// Empty payload. The result is a list of ZhenConfig entries.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetActivityChapterList, string.Empty, callback, error);
	}

	//调试碎片
	public static void DebugGetSpecificFragment(string name,int count,  Action<List<FragmentConfig>> callback, Action<string> error = null)
	{
		// Name and count are joined with an underscore. For example, "A" and 5 become "A_5".
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.DebugGetSpecificFragment,string.Format("{0}_{1}",name,count), callback, error);
	}
	//锁定副本武将
	public static void LockHero(int index,  Action<string> callback, Action<string> error = null)
	{
        Debug.Log("LockHero" + index);
		// Lock and unlock share ExchangeMethod.LockHero, and the sign of the payload picks the
		// action. The +1 offset keeps index 0 usable. Index 0 is sent as 1 to lock and -1 to
		// unlock; index 4 is sent as 5 and -5.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.LockHero,index+1, callback, error);
	}
	//解锁副本武将
	public static void UnLockHero(int index, Action<string> callback, Action<string> error = null)
	{
        Debug.Log("UnLockHero" + index);
		// Mirror of LockHero: index 4 is sent as -5.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.LockHero,-index-1, callback, error);
	}
	/// <summary>
	/// 领取每日登陆奖励
	/// </summary>
	public static void GainDailyLoginRewards(Action<RewardConfig> callback, Action<string> error = null)
	{
		// Filler payload 0. The granted rewards come back as a RewardConfig.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GainDailyLoginRewards, 0, callback, error);
	}

	/// <summary>
	/// 获取每日登陆奖励记录
	/// </summary>
	public static void GetDailyLoginRewardsList(Action<List<DailyLoginRewardsConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0. The result is a list with one DailyLoginRewardsConfig per entry.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetDailyLoginRewardsList, 0, callback, error);
	}

	/// <summary>
	/// 领取任务奖励
	/// </summary>
	public static void GainTaskReward(string taskid, Action<RewardConfig> callback, Action<string> error = null)
	{
		// The task id string is the payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GainTaskReward, taskid, callback, error);
	}



	/// <summary>
	/// 获取角色的副本记录
	/// </summary>
	public static void GetMapStarList(Action<StageClearRecordConfig> callback, Action<string> error = null)
	{
		// Filler payload 0. The stage records come back in a single StageClearRecordConfig.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetMapStarList, 0, callback, error);
	}

	/// <summary>
	/// 获取PvP比赛中的对手列表
	/// </summary>
	public static void GetPvPRivalList(Action<Dictionary<int,Role>> callback, Action<string> error = null)
	{
		// The result is keyed by int. This call and the two PvP ranking calls below share the
		// Dictionary<int,Role> result type.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetPvPRivalList, 0, callback, error);
	}

	/// <summary>
	/// 获取告PvP排行榜
	/// </summary>
	public static void GetPvPTop10(Action<Dictionary<int,Role>> callback, Action<string> error = null)
	{
		// Same shape as GetPvPRivalList, sent to the top-ten method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetPvPTop10, 0, callback, error);
	}

	/// <summary>
	/// 获得PVP玩家周围玩家的排名和信息
	/// </summary>
	public static void GetPvPAround(Action<Dictionary<int,Role>> callback, Action<string> error = null)
	{
		// Same shape as GetPvPRivalList, sent to the around-me method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetPvPAround, 0, callback, error);
	}

	/// <summary>
	/// PVP比赛结束
	/// </summary>
	public static void PvPFinish(JjcSaveConfig jjc, Action<Role> callback, Action<string> error = null)
	{
		// The JjcSaveConfig object goes across whole. An updated Role comes back.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.PvPFinish, jjc, callback, error);
	}

	/// <summary>
	/// 获取PvP公告信息
	/// </summary>
	public static void GetNoticeList(Action<List<NoticeConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0. The result is a list of notices.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetNoticeList, 0, callback, error);
	}

	/// <summary>
	/// PvP中发起复仇请求
	/// </summary>
	public static void Revenge(string enimyid, Action<Role> callback, Action<string> error = null)
	{
		// The enemy id string is the payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.Revenge, enimyid, callback, error);
	}

	/// <summary>
	/// 标记已读PvP的NoticeBoard中的某一项
	/// </summary>
	public static void ReadedNotice(string noticeid, Action<RewardConfig> callback, Action<string> error = null)
	{
		// The notice id is the payload. The callback receives a RewardConfig.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.ReadedNotice, noticeid, callback, error);
	}
	/// <summary>
	/// PvP中搜索某个玩家
	/// </summary>
	public static void SearchRoleById(string enimyid, Action<Role> callback, Action<string> error = null)
	{
		// The enemy id string is the payload, the same as in Revenge, but this call goes to the
		// search method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SearchRoleById, enimyid, callback, error);
	}

	/// <summary>
	/// 获取玩家卡牌收集配置
	/// </summary>
	public static void GetCardCollection(Action<CardCollectionConfig> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetCardCollection, 0, callback, error);
	}
	/// <summary>
	/// Tips提示的数据
	/// </summary>
	public static void GetTips(Action<List<string>> callback, Action<string> error = null)
	{
		// Filler payload 0. The result is a plain list of tip strings.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetTips, 0, callback, error);
	}
	/// <summary>
	/// 侦察 可挑战的敌人列表
	/// </summary>
	public static void GetEnemyList(Action<List<EnimyCreateConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetEnemyList, 0, callback, error);
	}
	/// <summary>
	/// 侦察 赢得与敌人的战斗
	/// </summary>
	public static void WinToEnemy(string enemyid,int attackHP,int EnemyCurrentHp, Action<RewardConfig> callback, Action<string> error = null)
	{
		// Three fields are comma-joined in order: enemy id, attack HP, enemy HP. For example,
		// "e1", 120 and 30 become "e1,120,30".
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.WinToEnemy, enemyid+","+attackHP+","+EnemyCurrentHp, callback, error);
	}
	/// <summary>
	/// 侦察 提高队友好感度
	/// </summary>
	public static void IncreasePoint(string teamerid,int point, Action<int> callback, Action<string> error = null)
	{
        // Teammate id and point value are comma-joined. The callback receives an int.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.IncreasePoint, teamerid + "," + point, callback, error);
	}
	/// <summary>
	/// 获取PvE的侦查队友信息
	/// </summary>
	public static void GetHelperList(Action<Dictionary<int, List<Role>>> callback, Action<string> error = null)
	{
		// The result groups role lists under int keys.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetHelperList, 0, callback, error);
	}
	/// <summary>
	/// 获取NPC对话剧本
	/// </summary>
	public static void GetNpcDialogList(Action<Dictionary<string, NpcDialogConfig>> callback, Action<string> error = null)
	{
		// The result maps string keys to dialog configs.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetNpcDialogList, 0, callback, error);
	}

	/// <summary>
	/// 获取队长id 竟技场历史纪录 敌人信息
	/// </summary>
	public static void GetStrongEnemy(string enemyid, Action<EnimyCreateConfig> callback, Action<string> error = null)
	{
		// The enemy id string is the payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetStrongEnemy, enemyid, callback, error);
	}
	/// <summary>
	/// 10 连胜扫荡，返回扫荡结果 结束时的阶位
	/// </summary>
	public static void WinTenTime(WinInfo winifo, Action<GetShaoDanReward1Config> callback, Action<string> error = null)
	{
		// The WinInfo object is sent whole, as in Win, but to the ten-win sweep method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.WinTenTime, winifo, callback, error);
	}

	/// <summary>
	/// EvolvCostList
	/// </summary>
	public static void GetEvolvCostList(Action<List<EvolveCardCostConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetEvolvCostList, 0, callback, error);
	}
	/// <summary>
	/// 获得新手竞技天梯赛用的随机十个敌人
	/// </summary>
	public static void DebugGetEnemy(Action<bool> callback = null, Action<string> error = null)
	{
		// Both callbacks default to null, so this call can be made without handling any result.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.DebugGetEnemy, 0, callback, error);
	}

	public static void GetHeroUpGradList(Action<Dictionary<int, HeroUpGradeConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0. The result maps int keys to hero upgrade configs.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetHeroUpGradList, 0, callback, error);
	}

	public static void GetSkillUpDesXyList(Action<Dictionary<string, string>> callback, Action<string> error = null)
	{
		// Filler payload 0. The result is a string-to-string dictionary.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetSkillUpDesXyList, 0, callback, error);
	}
	/// <summary>
	/// 获取关卡简要信息
	/// </summary>
	public static void GetSimpleStageList(int chapter,Action<List<ZhenConfig>> callback, Action<string> error = null)
	{
		// As in GetStageList, only the chapter is sent, but the request goes to the simple-list
		// method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetSimpleStageList, chapter, callback, error);
	}

	/// <summary>
	/// GMTest 调试修改角色信息
	/// </summary>
	public static void DebugChangeRoleInfo(DebugType debugType,int Num,Action<RoleInfo> callback, Action<string> error = null)
	{
		// The payload is the enum member's name, a comma, then Num, for example "<member>,100".
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.DebugChangeRoleInfo,string.Format("{0},{1}",debugType.ToString(),Num), callback, error);
	}

	/// <summary>
	/// 获取系统活动信息
	/// </summary>
	public static void GetActivityList(Action<List<ActivityConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetActivityList, 0, callback, error);
	}
	/// <summary>
	/// 领取系统活动奖励
	/// </summary>
	public static void AcitivtyReward(string AcId, Action<RewardConfig> callback, Action<string> error = null)
	{
		// The activity id string is the payload. The request goes to
		// ExchangeMethod.GainAcitivtyReward.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GainAcitivtyReward, AcId, callback, error);
	}

	/// <summary>
	/// 根据编辑关键字搜索到的角色来发出邀请
	/// </summary>
	public static void SendInviteByNick(string TargetNick,Action<FriendConfig> callback, Action<string> error = null)
	{
        // The target nick is the payload. Unlike SendInvite, the callback receives a FriendConfig
        // rather than a FriendBag.
        ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SendInviteByNick, TargetNick, callback, error);
	}

	/// <summary>
	/// 随机创建名字
	/// </summary>
	public static void GetRandomName(Action<string> callback, Action<string> error = null)
	{
		// Filler payload 0. The callback receives the generated name as a string.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetRandomName,0, callback, error);
	}

	//获取所有商店物品列表信息

	public static void GetShopItemList(Action<ShopItemListConfig> callback, Action<string> error = null)
	{
		// Filler payload 0. This call and UpdateShopItemList return the same ShopItemListConfig
		// shape.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetShopItemList, 0, callback, error);
	}

	/// <summary>
	/// 手动刷新商店物品信息
	/// </summary>
	public static void UpdateShopItemList(Action<ShopItemListConfig> callback, Action<string> error = null)
	{
		// The same no-input shape as GetShopItemList, routed to the refresh method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.UpdateShopItemList,0, callback, error);
	}
	/// <summary>
	/// 购买商店物品 根据商店类型和编号
	/// </summary>
	public static void BuyAShopItem(int type,string id,Action<RewardConfig> callback, Action<string> error = null)
	{
		// Shop type and item id are comma-joined. For example, 2 and "x9" become "2,x9".
		string par = type + "," + id;
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.BuyShopItem,par, callback, error);
	}

	public static void BuyShopChest(int vipNum,Action<RewardConfig> callback, Action<string> error = null)
	{
		// The VIP number is sent as the int payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.BuyShopChest,vipNum, callback, error);
	}

	#region sociaty
	/// <summary>
	/// 创建公会
	/// </summary>
	public static void CreateSociaty(string name,string slogan,string desc,string icoInfo,Action<KeyValuePair<SociatyConfig,RewardConfig>> callback, Action<string> error = null)
	{
		// The four fields are joined with "|||" as the separator. For example, "N", "S", "D" and
		// "I" become "N|||S|||D|||I".
		string p = name + "|||" + slogan + "|||" + desc + "|||" + icoInfo;
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.CreateSociaty,p, callback, error);
	}
	/// <summary>
	/// 获取公会简要列表
	/// </summary>
	public static void GetSociatyList(Action<List<SociatyConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetSociatyList, 0, callback, error);
	}
	/// <summary>
	/// 发出入会申请
	/// </summary>
	public static void AddSociatyByScId(string sociatyId,Action<List<string>> callback, Action<string> error = null)
	{
		// The guild id is the payload. The result is a list of strings.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.AddSociatyByScId, sociatyId, callback, error);
	}
	/// <summary>
	/// 获取自己工会的所有信息
	/// </summary>
	public static void GetMySociaty(Action<SociatyConfig> callback, Action<string> error = null)
	{
		// Sent under ExchangeMethod.GetSociatyByRoleId with filler 0, so no role id goes in the
		// payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetSociatyByRoleId, 0, callback, error);
	}
	/// <summary>
	/// 搜索公会 关键字
	/// </summary>
	public static void GetSociatysByName(string name,Action<List<SociatyConfig>> callback, Action<string> error = null)
	{
		// The search keyword is the payload.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetSociatyByName,name, callback, error);
	}
	/// <summary>
	/// 脱离公会
	/// </summary>
	public static void LeaveSociaty(Action<bool> callback, Action<string> error = null)
	{
		// Filler payload 0. The callback receives a bool.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.LeaveSociaty,0, callback, error);
	}
	/// <summary>
	/// 获取入会申请信息
	/// </summary>
	public static void GetAddSociatyList(Action<List<SociatyMemberConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetAddSociatyList, 0, callback, error);
	}
	/// <summary>
	/// 同意入会申请
	/// </summary>
	public static void AgreeAddSociaty(string memberId,bool pass, Action<SociatyConfig> callback, Action<string> error = null)
	{
		// The flag sent is "0" when pass is true and "1" when pass is false. For example, member
		// "m1" with pass true gives "m1,0".
		string p = memberId + ","+ (pass ? "0" : "1");
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.AgreeAddSociaty,p, callback, error);
	}
	/// <summary>
	/// 移除帮派成员
	/// </summary>
	public static void RemoveSociatyMember(string memberId, Action<SociatyConfig> callback, Action<string> error = null)
	{
		// The member id string is the payload. The updated SociatyConfig is returned.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.RemoveSociatyMember, memberId, callback, error);
	}
	/// <summary>
	/// 晋升帮派成员
	/// </summary>
	public static void EnhanceSociatyMember(string memberId, Action<SociatyConfig> callback, Action<string> error = null)
	{
		// Same shape as RemoveSociatyMember, sent to the promote method.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.EnhanceSociatyMember, memberId, callback, error);
	}
	/// <summary>
	/// 修改入会宣言
	/// </summary>
	public static void ModifySociatyInfo(string slogan,string desc,string icoInfo, Action<SociatyConfig> callback, Action<string> error = null)
	{
		// Only exact empty strings are replaced, each with a single space, so every field between
		// the separators has text. For example, slogan "", desc "hi" and icon "" give " |||hi|||
		// ".
		if(slogan == string.Empty)slogan = " ";
		if(desc == string.Empty)desc = " ";
		if(icoInfo == string.Empty)icoInfo = " ";
		string p = slogan + "|||" + desc + "|||" + icoInfo;
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.ModifySociatyInfo,p, callback, error);
	}
	/// <summary>
	/// 取消公会入会申请
	/// </summary>
	public static void CancelAddSociaty(string sid, Action<List<string>> callback, Action<string> error = null)
	{
		// The guild id is the payload. The result is a list of strings, as in AddSociatyByScId.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.CancelAddSociaty,sid, callback, error);
	}
	/// <summary>
	/// 解散公会
	/// </summary>
	public static void DissolveSociaty(Action<bool> callback, Action<string> error = null)
	{
		// Filler payload 0. The callback receives a bool.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.DissolveSociaty, 0, callback, error);
	}
	#endregion

	#region C0729更新
	/// <summary>
	/// 限时开启的开关
	/// </summary>
	public static void SetLimitOpen(LimitIdEum limitId, Action<bool> callback = null, Action<string> error = null)
	{
		// The enum value is the payload. Both callbacks are optional.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.SetLimitOpen, limitId, callback, error);
	}
	/// <summary>
	/// 获取开启的活动
	/// </summary>
	public static void GetShowCard(Action<ShowCardConfig> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetShowCard, 0, callback, error);
	}
	#endregion
	#region C0814更新

	public static void GetLianXieSkillList(Action<List<LianXieSkillConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono,ExchangeMethod.GetLianXieSkillList, 0, callback, error);

	}
    public static void GetAllVIPList(Action<List<VIPConfig>> callback, Action<string> error = null)
    {
        // Filler payload 0. The result lists every VIP config.
        ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetAllVIPList, 0, callback, error);

    }
    #endregion

	#region C0815更新
	/// <summary>
	/// 获取所有的天书表
	/// </summary>
	public static void GetAllKillBooks(Action<List<KillBookConfig>> callback, Action<string> error = null)
	{
		// Filler payload 0.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.GetAllKillBooks, 0, callback, error);
	}
	/// <summary>
	/// 兑换天书
	/// </summary>
	public static void ExchangeKillBook(string killbookid, Action<RewardConfig> callback, Action<string> error = null)
	{
		// The book id is the payload. This call and ExchangeKBookToSp send the same input to
		// different methods.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ExchangeKillBook, killbookid, callback, error);
	}
	/// <summary>
	/// 天书转蓝宝石
	/// </summary>
	public static void ExchangeKBookToSp(string killbookid, Action<RewardConfig> callback, Action<string> error = null)
	{
		// Same payload as ExchangeKillBook, routed to the conversion method.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.ExchangeKBookToSp, killbookid, callback, error);
	}
	#endregion

	#region C0818更新
	/// <summary>
	/// 使用激活码
	/// </summary>
	public static void UseActivationCode(string codeStr, Action<RewardConfig> callback, Action<string> error = null)
	{
		// The code string is the whole payload. The rewards come back as a RewardConfig.
		ConvertHelper1.ExchangeData(Mono, ExchangeMethod.UseActivationCode, codeStr, callback, error);
	}
	#endregion
}
