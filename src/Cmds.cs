/*
 * Client-side command layer that turns game actions into server calls and hands the results back
 * through callbacks. Device login builds its own GET request with the HTTP library and polls it
 * inside a coroutine. Every other server command passes an ExchangeMethod selector, one typed
 * payload and the caller's callbacks to ConvertHelper.ExchangeData. All of these calls share the
 * lazily created Mono host. GetHeroInfo is the one command that reads local PlayerPrefs and calls
 * back synchronously. A successful login also stores the decoded user in Global.CurrentUser, so
 * login has to finish before code that relies on that value runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using HTTP;
using UnityEngine;

public static class Cmds
{

    #region 接口相关

    /// <summary>
    /// Empty component type that exists only so AddComponent has a concrete script class to attach;
    /// the base MonoBehaviour cannot be added directly.
    /// </summary>
    private class CoroutineHost : MonoBehaviour
    {
    }

    /// <summary>
    /// Cached coroutine host, null until the first read of Mono creates it, and shared by every
    /// command in this class.
    /// </summary>
    private static MonoBehaviour _mono;
    public static MonoBehaviour Mono
    {
        get
        {
            // Unity's overloaded null check is also true once the host object has been destroyed,
            // so a destroyed host is replaced rather than reused.
            if (_mono == null)
            {
                var go = new GameObject("CmdStaticObject");
                // Keeps the host alive across scene loads, so a pending login coroutine is not
                // stopped when the scene changes.
                GameObject.DontDestroyOnLoad(go);
                var m = go.AddComponent<CoroutineHost>();
                _mono = m;
            }
            return _mono;
        }

    }

    public static void LoginByDevice(string account, Action<User> callback, Action<string> error)
    {
        // Returns at once; the login runs as a coroutine on the shared host, and its result
        // arrives later through callback or error.
        Mono.StartCoroutine(Login(account, callback, error));
    }

    private static IEnumerator Login(string account, Action<User> callback, Action<string> error)
    {
        // The account is appended raw to the path, so account "abc" requests
        // "api/user/LoginByDevice/abc" on Global.ServerSource.
        Request request = RequestHelper.NewRequest(RequestType.GET, Global.ServerSource, "api/user/LoginByDevice/"+account);

        // Reachability is checked before sending, so an offline device makes no request; with a
        // null error handler nothing is reported in this case.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (error != null)
                error("无网络可用");

        }
        else
        {

            request.Send();
            // Yields one frame per pass; nothing here bounds the wait, so the loop ends only when
            // the request reports done.
            while (!request.isDone)
            {
                yield return null;
            }
            var response = request.response;
            // A missing response counts as a connection failure; this is the one branch that falls
            // back to a floating UI message when no error handler was given.
            if (response == null)
            {
                if (error != null)
                {
                    error("网络连接错误，请确保您在稳定的网络。");
                }
                else
                {
                    UITool.ShowFloatMsg("网络连接错误，请确保您在稳定的网络。");
                }
            }
            else
            {
                // Only status 200 counts as success; any other status passes the raw response text
                // to the error handler, if there is one.
                if (response.status == 200)
                {
                    Debug.Log("response: " + response.Text);

                    // The body is Base64 text that ConvertHelper deserializes into a User.
                    User user = ConvertHelper.DeserializeFromBase64String<User>(response.Text);

                    Debug.Log("user id: " + user._id);

                    // Stored before the callback runs, so code inside the callback can already
                    // read the logged-in user from Global.
                    Global.CurrentUser = user;
                    callback(user);
                }
                else
                {
                    if (error != null)
                    {
                        error("出错了~T_T~:" + response.Text);

                    }
                }
            }
        }
    }



    /// <summary>
    /// 获取角色资料
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleInfo(string userId, Action<Role> callback, Action<string> error = null)
    {
        Debug.Log("debug:参数useid:" + userId);
        // The user id is the string payload, and the callback receives the Role for it.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.GetRoleInfo, userId, callback, error);
    }
    /// <summary>
    /// 设置名称 
    /// </summary>
    /// <param name="nick"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void MakeNick(string nick, Action<string> callback, Action<string> error = null)
    {
        Debug.Log("debug:参数nick:" + nick);
        // The requested nickname is the payload; the callback gets a string result, not a Role.
        ConvertHelper.ExchangeData<string, string>(Mono, ExchangeMethod.MakeNick, nick, callback, error);
    }
    /// <summary>
    /// 设置初始卡
    /// </summary>
    /// <param name="selected"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SelectInitCard(int selected, Action<Role> callback, Action<string> error = null)
    {
        // The chosen starter card is sent as a plain int index.
        ConvertHelper.ExchangeData<int, Role>(Mono, ExchangeMethod.SelectInitCard, selected, callback, error);
    }
    /// <summary>
    /// 获取抽卡价格
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewCardPrices(Action<Dictionary<GetNewCardType,PriceConfig>> callback, Action<string> error = null)
    {
        // This command takes no input, so 0 fills the int payload; the result maps each draw type
        // to its price.
        ConvertHelper.ExchangeData<int, Dictionary<GetNewCardType, PriceConfig>>(Mono, ExchangeMethod.GetNewCardPrices, 0, callback, error);
    }
    /// <summary>
    /// 抽卡
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNewCard(GetNewCardType type, Action<Role> callback, Action<string> error = null)
    {
        // The draw type enum itself is the payload, and the callback gets the updated Role.
        ConvertHelper.ExchangeData<GetNewCardType, Role>(Mono, ExchangeMethod.GetNewCard, type, callback, error);
    }

    /// <summary>
    /// 强化卡牌
    /// </summary>
    /// <param name="useCards"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UpgradeCard(UseCards useCards, Action<Role> callback, Action<string> error = null)
    {

        // UseCards carries the card being strengthened (MajorCard) and the indexes consumed as
        // material (MaterialCards).
        ConvertHelper.ExchangeData<UseCards, Role>(Mono, ExchangeMethod.UpgradeCard, useCards, callback, error);
    }
    /// <summary>
    /// 进阶卡牌
    /// </summary>
    /// <param name="useCards"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void EvolveCard(UseCards useCards, Action<Role> callback, Action<string> error = null)
    {

        // Takes the same UseCards shape as UpgradeCard; only the ExchangeMethod differs.
        ConvertHelper.ExchangeData<UseCards, Role>(Mono, ExchangeMethod.EvolveCard, useCards, callback, error);
    }
    /// <summary>
    /// 关卡
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStageInfo(int chapter, int stage, Action<ZhenConfig> callback, Action<string> error = null)
    {
        // Chapter and stage are packed into one int as chapter * 100 + stage, so chapter 3 stage 5
        // sends 305; the packing stays unambiguous only while stage is between 0 and 99.
        ConvertHelper.ExchangeData<int, ZhenConfig>(Mono, ExchangeMethod.GetStageInfo, chapter * 100 + stage, callback, error);
    }
    /// <summary>
    /// 商店列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetShopList(Action<List<ShopConfig>> callback, Action<string> error = null)
    {
        // The ordinary shop list is requested with 0 as the int payload.
        ConvertHelper.ExchangeData<int, List<ShopConfig>>(Mono, ExchangeMethod.ShopItemList, 0, callback, error);
    }
    /// <summary>
    /// 商店vip会员列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetShopVIPList(Action<List<ShopConfig>> callback, Action<string> error = null)
    {
        // Same payload and result type as GetShopList; only the ExchangeMethod differs.
        ConvertHelper.ExchangeData<int, List<ShopConfig>>(Mono, ExchangeMethod.ShopVIPList, 0, callback, error);
    }

    /// <summary>
    /// 商店购买
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyShopItem(string itemId, Action<RoleInfo> callback, Action<string> error = null)
    {
        // The item id string is the payload, and the callback receives RoleInfo rather than a full
        // Role.
        ConvertHelper.ExchangeData<string, RoleInfo>(Mono, ExchangeMethod.ShopItemBuy, itemId, callback, error);
    }
    /// <summary>
    /// 商店vip购买
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void BuyShopVIP(string itemId, Action<RoleInfo> callback, Action<string> error = null)
    {
        // Same shape as BuyShopItem, with the VIP purchase method.
        ConvertHelper.ExchangeData<string, RoleInfo>(Mono, ExchangeMethod.ShopVIPBuy, itemId, callback, error);
    }
    /// <summary>
    /// 经验升级
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetLevelData(Action<List<LevelDataConfig>> callback, Action<string> error = null)
    {
        // No input is needed, so the string payload is String.Empty; the result is the list of
        // level rows.
        ConvertHelper.ExchangeData<string, List<LevelDataConfig>>(Mono, ExchangeMethod.GetLevelData, String.Empty, callback, error);
    }
    /// <summary>
    /// 调试用：得到特定英雄
    /// </summary>
    /// <param name="heroName"></param>
    /// <param name="qualityIndex"></param>
    /// <param name="level"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugGetSpecificCard(string heroName, int qualityIndex, int level, Action<Role> callback, Action<string> error = null)
    {
        // The three values are joined with underscores into one string, so "hero", 2, 10 is sent
        // as "hero_2_10".
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.DebugGetSpecificCard, string.Format("{0}_{1}_{2}", heroName, qualityIndex, level), callback, error);
    }
    /// <summary>
    /// 秘书助阵相关
    /// 上马
    /// </summary>
    /// <param name="majorCardIndex"></param>
    /// <param name="materialCardIndex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AssignAide(int majorCardIndex, int materialCardIndex, Action<Role> callback, Action<string> error = null)
    {
        // The two indexes are wrapped in a UseCards, so major 2 with material 5 sends MajorCard 2
        // and MaterialCards [5]; the error handler is not passed on to the call.
        ConvertHelper.ExchangeData<UseCards, Role>(Mono, ExchangeMethod.AssignAide,
                                                              new UseCards
                                                              {
                                                                  MajorCard = majorCardIndex,
                                                                  MaterialCards = new List<int>() { materialCardIndex }
                                                              }, callback, null);
    }
    /// <summary>
    /// 下马
    /// </summary>
    /// <param name="majorCardIndex"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RelieveAide(int majorCardIndex, Action<Role> callback, Action<string> error = null)
    {
        // Uses the same AssignAide method as AssignAide itself; only MajorCard is set here, and no
        // material list is built.
        ConvertHelper.ExchangeData<UseCards, Role>(Mono, ExchangeMethod.AssignAide,
                                                              new UseCards
                                                              {
                                                                  MajorCard = majorCardIndex
                                                              }, callback, null);
    }
    /// <summary>
    /// 战斗胜利
    /// </summary>
    /// <param name="winInfo"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Win(WinInfo winInfo, Action<Role> callback, Action<string> error = null)
    {
        // Logs the chapter, stage and star values of the WinInfo before it is sent as the payload.
        Debug.Log("win  debug:参数chapter:" + winInfo.Chapter + "-----stage:" + winInfo.Stage + "------star:" + winInfo.Star);
        ConvertHelper.ExchangeData<WinInfo, Role>(Mono, ExchangeMethod.Win, winInfo, callback, error);
    }

    /// <summary>
    /// 设置主界面的头像
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetHeadCard(string cardId, Action<RoleInfo> callback, Action<string> error = null)
    {
        // The card id string is the payload; the callback receives RoleInfo.
        ConvertHelper.ExchangeData<string, RoleInfo>(Mono, ExchangeMethod.SetHeadCard, cardId, callback, error);
    }
    /// <summary>
    /// 测试服务器错误
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void TestError(Action<string> callback, Action<string> error = null)
    {
        // Sends an empty string through the ErrorTest method.
        ConvertHelper.ExchangeData<string, string>(Mono, ExchangeMethod.ErrorTest, String.Empty, callback, error);
    }
    /// <summary>
    /// 所有英雄信息
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllHeroes(Action<List<HeroConfig>> callback, Action<string> error = null)
    {
        // The full hero list is requested with String.Empty as the payload.
        ConvertHelper.ExchangeData<string, List<HeroConfig>>(Mono, ExchangeMethod.AllHeroes, String.Empty, callback, error);
    }

    public static void GetHeroInfo(string heroId,Action<HeroConfig> callback, Action<string> error = null)
    {
        // Reads from local PlayerPrefs only, keyed by the hero id, and calls back synchronously
        // instead of making a server exchange.
        if(PlayerPrefs.HasKey(heroId))
        {
            // The stored value is Base64 text, decoded the same way as the login response.
            callback(ConvertHelper.DeserializeFromBase64String<HeroConfig>(PlayerPrefs.GetString(heroId)));
        }
        else if(error != null)
        {
            // When the key is missing and no error handler was given, neither callback runs.
            error("本地无资料");
        }
    }



    /// <summary>
    /// 获取三个随机助阵的角色
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RandomHelpRoles(Action<List<Role>> callback, Action<string> error = null)
    {
        // No input is needed; the callback receives a list of Role.
        ConvertHelper.ExchangeData<string, List<Role>>(Mono, ExchangeMethod.RandomHelpRoles, String.Empty, callback, error);
    }
    /// <summary>
    /// 设置新手引导
    /// </summary>
    /// <param name="step"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetTutorialStep(int step, Action<int> callback, Action<string> error = null)
    {
        // The step number is both the int payload and the int result type.
        ConvertHelper.ExchangeData<int, int>(Mono, ExchangeMethod.SetTutorialStep, step, callback, error);
    }
    /// <summary>
    /// 获取充值列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetChargeList(Action<List<ChargeConfig>> callback,Action<string> error = null)
    {
        // The charge options are requested with String.Empty as the payload.
        ConvertHelper.ExchangeData<string, List<ChargeConfig>>(Mono, ExchangeMethod.ChargeList, String.Empty, callback, error);
    }
    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="chargeId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Charge(string chargeId,Action<RoleInfo> callback, Action<string> error = null)
    {
        // The charge option id is the payload; the callback receives RoleInfo.
        ConvertHelper.ExchangeData<string, RoleInfo>(Mono, ExchangeMethod.Charge, chargeId, callback, error);
    }
    /// <summary>
    /// 卖卡
    /// </summary>
    /// <param name="bagIndexes"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SellCards(List<int> bagIndexes, Action<Role> callback, Action<string> error = null)
    {
        // The list of bag indexes is sent as one payload, so several cards are sold in a single
        // call.
        ConvertHelper.ExchangeData<List<int>, Role>(Mono, ExchangeMethod.SellCards, bagIndexes, callback, error);
    }
    /// <summary>
    /// 战斗开始
    /// 战斗前若背包已满则出错提示
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void Fight(int chapter,int stage,Action<string> callback,Action<string> error = null)
    {
        // Packs chapter and stage the same way as GetStageInfo: chapter 2 stage 7 sends 207. The
        // callback gets a string.
        ConvertHelper.ExchangeData<int, string>(Mono, ExchangeMethod.Fight, chapter*100+stage, callback, error);
    }
    /// <summary>
    /// 获得所有技能描述
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSkillDesc(Action<Dictionary<string,string>> callback, Action<string> error = null)
    {
        // The result maps string keys to description strings.
        ConvertHelper.ExchangeData<int, Dictionary<string, string>>(Mono, ExchangeMethod.GetAllSkillDesc, 0, callback, error);
    }
    /// <summary>
    /// 天赋升级
    /// </summary>
    public static void TalentUpgrade(int talentLine,Action<List<TalentConfig>> callback, Action<string> error = null)
    {
        // The talent line number is the payload; the callback gets the updated talent list.
        ConvertHelper.ExchangeData<int, List<TalentConfig>>(Mono, ExchangeMethod.TalentUpgrade, talentLine, callback, error);
    }
    /// <summary>
    /// 英雄技能升级
    /// </summary>
    public static void HeroSkillUpgrade(int index,Action<Role> callback, Action<string> error = null)
    {
        Debug.LogError("fffuk");
        // The int index is the payload, and the callback receives the updated Role.
        ConvertHelper.ExchangeData<int, Role>(Mono, ExchangeMethod.HeroSkillUpgrade, index, callback, error);
    }

    /// <summary>
    /// 搜索用户
    /// </summary>
    /// <param name="otherNick"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SearchRole(string otherNick, Action<Role> callback, Action<string> error = null)
    {
        // The other player's nick is sent, and the callback gets a single Role.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.SearchRole, otherNick, callback, error);
    }
    /// <summary>
    /// 得到好友列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetFriendList( Action<FriendBag> callback, Action<string> error = null)
    {
        // The current friend data is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, FriendBag>(Mono, ExchangeMethod.GetFriendList, 0, callback, error);
    }
    /// <summary>
    /// 发送好友请求
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SendInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        // The target player's id is the payload, and the callback gets the updated FriendBag.
        ConvertHelper.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.SendInvite, otherId, callback, error);
    }
    /// <summary>
    /// 接受好友
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void AcceptInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        // Same payload and result as SendInvite, with the accept method.
        ConvertHelper.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.AcceptInvite, otherId, callback, error);
    }
    /// <summary>
    /// 拒绝好友
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RefuseInvite(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        // Same payload and result as SendInvite, with the refuse method.
        ConvertHelper.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.RefuseInvite, otherId, callback, error);
    }
    /// <summary>
    /// 移除好友
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void RemoveFriend(string otherId, Action<FriendBag> callback, Action<string> error = null)
    {
        // Same payload and result as SendInvite, with the remove method.
        ConvertHelper.ExchangeData<string, FriendBag>(Mono, ExchangeMethod.RemoveFriend, otherId, callback, error);
    }
    /// <summary>
    /// 友谊助战
    /// </summary>
    /// <param name="otherId"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetRoleZhen(string otherId, Action<ZhenConfig> callback, Action<string> error = null)
    {
        // The other player's id is sent, and the callback gets their ZhenConfig.
        ConvertHelper.ExchangeData<string, ZhenConfig>(Mono, ExchangeMethod.GetRoleZhen, otherId, callback, error);
    }
    /// <summary>
    /// 设置新阵型
    /// </summary>
    /// <param name="zhenConfigStr"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SetDefaultZhen(string zhenConfigStr, Action<ZhenConfig> callback, Action<string> error = null)
    {
        // The formation is sent as a caller-built string; this method does not build or check it.
        ConvertHelper.ExchangeData<string, ZhenConfig>(Mono, ExchangeMethod.SetDefaultZhen, zhenConfigStr, callback, error);
    }

    /// <summary>
    /// 碎片合成
    /// </summary>
    /// <param name="fragmentIdexInBag"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void FragmentCombining(int fragmentIdexInBag, Action<Role> callback, Action<string> error = null)
    {
        // The fragment's bag index is the payload, and the callback gets the updated Role.
        ConvertHelper.ExchangeData<int, Role>(Mono, ExchangeMethod.FragmentCombining, fragmentIdexInBag, callback, error);
    }
    /// <summary>
    /// 得到所有技能、buff
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetAllSkillLevel(Action<List<SkillLevelConfig>> callback, Action<string> error = null)
    {
        // The full list is requested with string.Empty as the payload.
        ConvertHelper.ExchangeData<string, List<SkillLevelConfig>>(Mono, ExchangeMethod.GetAllSkillLevel, string.Empty, callback, error);
    }
    /// <summary>
    /// 得到所有已存在的活动关卡
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetActivityChapterList(Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        // The activity stages are requested with string.Empty as the payload.
        ConvertHelper.ExchangeData<string, List<ZhenConfig>>(Mono, ExchangeMethod.GetActivityChapterList, string.Empty, callback, error);
    }
    /// <summary>
    /// 得到章节关卡
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStageList(int chapter, Action<List<ZhenConfig>> callback, Action<string> error = null)
    {
        // Takes the raw chapter number, unlike GetStageInfo, which packs in a stage as well.
        ConvertHelper.ExchangeData<int, List<ZhenConfig>>(Mono, ExchangeMethod.GetStageList, chapter, callback, error);
    }

    public static void DebugGetSpecificFragment(string name, int count, Action<List<FragmentConfig>> callback, Action<string> error = null)
    {
        // Name and count are joined with an underscore, so "x" and 3 are sent as "x_3".
        ConvertHelper.ExchangeData<string, List<FragmentConfig>>(Mono, ExchangeMethod.DebugGetSpecificFragment, string.Format("{0}_{1}", name, count), callback, error);
    }


    /// <summary>
    /// 锁定英雄
    /// </summary>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void LockHero(int index, Action<string> callback, Action<string> error = null)
    {
        Debug.Log("LockHero" + index);
        // Sends index + 1, so index 0 becomes 1 and every lock request is positive.
        ConvertHelper.ExchangeData<int, string>(Mono, ExchangeMethod.LockHero, index+1, callback, error);
    }
    /// <summary>
    /// 解锁英雄
    /// </summary>
    /// <param name="index"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void UnLockHero(int index, Action<string> callback, Action<string> error = null)
    {
        Debug.Log("UnLockHero" + index);
        // Uses the same LockHero method, but sends -index - 1, so index 0 becomes -1 and index 4
        // becomes -5. The sign tells unlock from lock, and the shift keeps index 0 from being sent
        // as 0.
        ConvertHelper.ExchangeData<int, string>(Mono, ExchangeMethod.LockHero, -index-1, callback, error);
    }
    /// <summary>
    /// 领取每日登录奖励
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GainDailyLoginRewards(Action<Role> callback, Action<string> error = null)
    {

        // No input is needed; the callback gets the updated Role.
        ConvertHelper.ExchangeData<int, Role>(Mono, ExchangeMethod.GainDailyLoginRewards, 0, callback, error);
    }
    /// <summary>
    /// 获取每日登录奖励列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetDailyLoginRewardsList(Action<List<DailyLoginRewardsConfig>> callback, Action<string> error = null)
    {
        // The reward table is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, List<DailyLoginRewardsConfig>>(Mono, ExchangeMethod.GetDailyLoginRewardsList, 0, callback, error);
    }
    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GainTaskReward(string taskid, Action<Role> callback, Action<string> error = null)
    {
        // The task id string is the payload; the callback gets the updated Role.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.GainTaskReward, taskid, callback, error);
    }
    /// <summary>
    /// 任务 获得地图星数表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetMapStarList(Action<StageClearRecordConfig> callback, Action<string> error = null)
    {
        // The star record is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, StageClearRecordConfig>(Mono, ExchangeMethod.GetMapStarList, 0, callback, error);
    }
    /// <summary>
    /// pvp 随机竞技场对手
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPvPRivalList(Action<Dictionary<int, Role>> callback, Action<string> error = null)
    {
        // The rival list is requested with 0 as the payload; the result is a dictionary with int
        // keys and Role values.
        ConvertHelper.ExchangeData<int, Dictionary<int, Role>>(Mono, ExchangeMethod.GetPvPRivalList, 0, callback, error);
    }
    /// <summary>
    /// pvp 排行榜
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPvPTop10(Action<Dictionary<int,Role>> callback, Action<string> error = null)
    {
        // Same payload and result shape as GetPvPRivalList, with the top-10 method.
        ConvertHelper.ExchangeData<int, Dictionary<int, Role>>(Mono, ExchangeMethod.GetPvPTop10, 0, callback, error);
    }
    /// <summary>
    /// pvp 获得前三后三玩家
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetPvPAround(Action<Dictionary<int,Role>> callback, Action<string> error = null)
    {
        // Same payload and result shape as GetPvPRivalList, with the around-the-player method.
        ConvertHelper.ExchangeData<int, Dictionary<int, Role>>(Mono, ExchangeMethod.GetPvPAround, 0, callback, error);
    }
    /// <summary>
    /// pvp 竞技场完成
    /// </summary>
    /// <param name="jjc"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void PvPFinish(JjcSaveConfig jjc,Action<Role> callback, Action<string> error = null)
    {
        // The whole JjcSaveConfig is sent as the payload.
        ConvertHelper.ExchangeData<JjcSaveConfig, Role>(Mono, ExchangeMethod.PvPFinish, jjc, callback, error);
    }
    /// <summary>
    /// 通知 
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetNoticeList(Action<List<NoticeConfig>> callback, Action<string> error = null)
    {
        // The notice list is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, List<NoticeConfig>>(Mono, ExchangeMethod.GetNoticeList, 0, callback, error);
    }
    public static void Revenge(string enimyid, Action<Role> callback, Action<string> error = null)
    {
        // The enemy id string is the payload; the callback gets a Role.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.Revenge, enimyid, callback, error);
    }

    public static void ReadedNotice(string noticeid, Action<Role> callback, Action<string> error = null)
    {
        // The notice id string is the payload; the callback gets a Role.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.ReadedNotice, noticeid, callback, error);
    }
    /// <summary>
    /// 查看其他玩家
    /// </summary>
    /// <param name="enimyid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void SearchRoleById(string enimyid, Action<Role> callback, Action<string> error = null)
    {
        // Same payload type as Revenge, with the look-up method.
        ConvertHelper.ExchangeData<string, Role>(Mono, ExchangeMethod.SearchRoleById, enimyid, callback, error);
    }
    /// <summary>
    /// 卡牌图鉴 
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetCardCollection(Action<CardCollectionConfig> callback, Action<string> error = null)
    {
        // The collection is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, CardCollectionConfig>(Mono, ExchangeMethod.GetCardCollection, 0, callback, error);
    }
    /// <summary>
    /// 场景提示 
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetTips(Action<List<string>> callback, Action<string> error = null)
    {
        // The tip strings are requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, List<string>>(Mono, ExchangeMethod.GetTips, 0, callback, error);
    }
    /// <summary>
    /// 擂台赛
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetEnemyList(Action<List<EnimyCreateConfig>> callback, Action<string> error = null)
    {
        // The enemy list is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, List<EnimyCreateConfig>>(Mono, ExchangeMethod.GetEnemyList, 0, callback, error);
    }
    public static void WinToEnemy(string enemyid, int attackHP, Action<List<HeroConfig>> callback, Action<string> error = null)
    {
        // Id and value are joined with a comma, so enemy "e1" with 120 is sent as "e1,120".
        ConvertHelper.ExchangeData<string, List<HeroConfig>>(Mono, ExchangeMethod.WinToEnemy, enemyid + "," + attackHP, callback, error);
    }
    public static void IncreasePoint(string teamerid,int point, Action<int> callback, Action<string> error = null)
    {
        // Uses the same comma joining as WinToEnemy: teammate "t1" with 5 is sent as "t1,5"; the
        // callback gets an int.
        ConvertHelper.ExchangeData<string, int>(Mono, ExchangeMethod.IncreasePoint, teamerid+"," +point, callback, error);
    }
    public static void GetHelperList(Action<Dictionary<int,List<Role>>> callback, Action<string> error = null)
    {
        // The helper lists are requested with 0 as the payload; the result maps int keys to lists
        // of Role.
        ConvertHelper.ExchangeData<int, Dictionary<int,List<Role>>>(Mono, ExchangeMethod.GetHelperList, 0, callback, error);
    }
    public static void GetNpcDialogList(Action<Dictionary<string,NpcDialogConfig> > callback, Action<string> error = null)
    {
        // The dialog table is requested with 0 as the payload; the result is keyed by string.
        ConvertHelper.ExchangeData<int, Dictionary<string,NpcDialogConfig>>(Mono, ExchangeMethod.GetNpcDialogList, 0, callback, error);
    }
    /// <summary>
    /// 得到强化敌人信息
    /// </summary>
    /// <param name="enemyid"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetStrongEnemy(string enemyid, Action<EnimyCreateConfig> callback, Action<string> error = null)
    {
        // The enemy id is the payload; the callback gets a single EnimyCreateConfig.
        ConvertHelper.ExchangeData<string, EnimyCreateConfig>(Mono, ExchangeMethod.GetStrongEnemy, enemyid, callback, error);
    }
    /// <summary>
    /// 成功扫荡
    /// </summary>
    /// <param name="winifo"></param>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void WinTenTime(WinInfo winifo, Action<GetShaoDanRewardConfig> callback, Action<string> error = null)
    {
        // Takes the same WinInfo payload as Win, but the callback gets a GetShaoDanRewardConfig
        // instead of a Role.
        ConvertHelper.ExchangeData<WinInfo, GetShaoDanRewardConfig>(Mono, ExchangeMethod.WinTenTime, winifo, callback, error);
    }
    /// <summary>
    /// 英雄进阶消耗列表
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void GetEvolvCostList(Action<List<EvolveCardCostConfig>> callback, Action<string> error = null)
    {
        // The cost list is requested with 0 as the payload.
        ConvertHelper.ExchangeData<int, List<EvolveCardCostConfig>>(Mono, ExchangeMethod.GetEvolvCostList, 0, callback, error);
    }
    /// <summary>
    /// 得到美猴王
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="error"></param>
    public static void DebugGetEnemy(Action<bool> callback, Action<string> error = null)
    {
        // The callback gets a bool result.
        ConvertHelper.ExchangeData<int, bool>(Mono, ExchangeMethod.DebugGetEnemy, 0, callback, error);
    }

    #endregion
}
