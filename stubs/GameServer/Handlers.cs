// Game server stand-in: one answer for every ExchangeMethod that Cmds (path api/user/) and Cmds1 (path api/user2/) send, grouped by screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;

namespace GameServer
{
    /// <summary>A request the server turns down; its message goes back in an ExchangeMethod.Error envelope.</summary>
    public class Refuse : Exception { public Refuse(string msg) : base(msg) { } }

    public class Handlers
    {
        readonly State st;
        Tables T { get { return st.T; } }
        public Handlers(State state) { st = state; }

        // One request: its envelope, which client class sent it (Cmds1 when v2) and the caller's account.
        string body;
        bool v2;
        Account me;

        T1 Req<T1>()
        {
            using (var ms = new MemoryStream(Convert.FromBase64String(body ?? string.Empty)))
                return Serializer.Deserialize<T1>(ms);
        }
        Account Me { get { if (me == null) throw new Refuse("未知的角色，请重新登录"); return me; } }
        Role R { get { return Me.Role; } }
        RoleInfo Info { get { return Me.Role.RoleInfo; } }
        Account Other(string roleId)
        {
            Account a;
            if (roleId == null || !st.ByRole.TryGetValue(roleId, out a)) throw new Refuse("未知的角色");
            return a;
        }
        HeroConfig Card(string id) { var c = R.Bag.FirstOrDefault(h => h._id == id); if (c == null) throw new Refuse("卡牌不存在"); return c; }
        HeroConfig Card(int index) { if (index < 0 || index >= R.Bag.Count) throw new Refuse("卡牌不存在"); return R.Bag[index]; }
        static int Int(string s) { int v; int.TryParse(s, out v); return v; }

        /// <summary>Answers one request: the reply object, or throws Refuse.</summary>
        public object Handle(ExchangeMethod method, string roleId, string payload, bool fromCmds1)
        {
            body = payload; v2 = fromCmds1;
            me = null;
            if (!string.IsNullOrEmpty(roleId)) st.ByRole.TryGetValue(roleId, out me);
            if (me != null) Refill();
            switch (method)
            {
                // ---- login, new role, tutorial
                case ExchangeMethod.GetRoleInfo:
                    {
                        Account a;
                        if (!st.ByUser.TryGetValue(Req<string>() ?? string.Empty, out a)) throw new Refuse("未知的用户");
                        return a.Role;
                    }
                case ExchangeMethod.MakeNick:
                    {
                        var parts = (Req<string>() ?? string.Empty).Split(',');
                        string nick = parts[0].Trim();
                        if (nick.Length == 0) throw new Refuse("请输入名称");
                        var owner = st.ByNick(nick);
                        if (owner != null && owner != Me) throw new Refuse("该名称已被使用");
                        R.Nick = nick;
                        if (parts.Length > 1) R.Sex = parts[1] == "0";
                        return nick;
                    }
                case ExchangeMethod.GetRandomName:
                    {
                        var free = T.RandomNames.Where(n => st.ByNick(n) == null).ToList();
                        return free.Count > 0 ? free[st.Rand.Next(free.Count)] : "无名" + st.Rand.Next(1000, 9999);
                    }
                case ExchangeMethod.SelectInitCard:
                    {
                        int i = Req<int>();
                        if (i < 0 || i >= T.InitCards.Count) throw new Refuse("没有这张初始卡");
                        if (R.Bag.Count > 0) throw new Refuse("已经选过初始卡");
                        var card = T.NewCard(T.InitCards[i], 1, 1);
                        R.Bag.Add(card);
                        Info.HeadCard = card;
                        st.SetZhen(Me, null);
                        return R;
                    }
                case ExchangeMethod.SetTutorialStep:
                    return Info.TutorialStep = Req<int>();
                case ExchangeMethod.ErrorTest:
                    throw new Refuse("测试错误");
                case ExchangeMethod.SetLimitOpen:
                    {
                        var id = Req<LimitIdEum>();
                        LimitConfig lc;
                        if (R.LimitDic.TryGetValue(id, out lc)) lc.IsOpen = 2;   // seen: no longer new
                        return true;
                    }

                // ---- configuration tables (DataReader)
                case ExchangeMethod.AllHeroes: return T.Heroes;
                case ExchangeMethod.GetAllSkillDesc: return T.SkillDesc;
                case ExchangeMethod.GetSkillUpDesXyList: return T.SkillUpDesc;
                case ExchangeMethod.GetAllSkillLevel: return T.SkillLevels;
                case ExchangeMethod.GetHeroUpGradList: return T.HeroUpGrades.ToDictionary(h => Int(h._id));
                case ExchangeMethod.GetEvolvCostList: return T.EvolveCosts;
                case ExchangeMethod.GetLevelData: return T.LevelData;
                case ExchangeMethod.GetLianXieSkillList: return T.LianXie;
                case ExchangeMethod.GetAllVIPList: return T.Vip;
                case ExchangeMethod.GetAllKillBooks: return T.KillBooks;
                case ExchangeMethod.GetTips: return T.Tips;
                case ExchangeMethod.GetNewCardPrices: return T.Prices;
                case ExchangeMethod.GetShowCard: return T.ShowCard;
                case ExchangeMethod.GetNpcDialogList: return T.NpcDialogs;
                case ExchangeMethod.ShopItemList: return T.Shop.Concat(T.ShopVip).ToList(); // VipView looks the VIP gifts up in this list
                case ExchangeMethod.ShopVIPList: return T.ShopVip;
                case ExchangeMethod.ChargeList: return T.Charges;
                case ExchangeMethod.GetCardCollection:
                    return new CardCollectionConfig
                    {
                        _id = R._id,
                        Cards = T.Heroes.Select((h, i) => new CardItemConfig { _id = h._id, Name = h.Name, Quality = 1, Order = i, CardSeen = R.Bag.Any(c => c.Name == h.Name) ? 1 : 0 }).ToList(),
                    };

                // ---- cards: draw, upgrade, evolve, sell, lock, skills, fragments
                case ExchangeMethod.GetNewCard: return DrawCards(Req<GetNewCardType>());
                case ExchangeMethod.UpgradeCard:
                    {
                        HeroConfig main; List<HeroConfig> mats;
                        UseCardsOf(out main, out mats);
                        // The modes as CardUpgradeView shows them: coins equal to the exp, double coins, or 20 diamonds for 1.5x exp.
                        int mode = v2 ? Req<UseCards1>().Type : 0, exp = mats.Sum(m => m.GetMaterialCardScar());
                        Pay(mode == 0 ? exp : mode == 1 ? 2 * exp : 0, mode == 2 ? 20 : 0);
                        if (mode == 2) exp = exp * 3 / 2;
                        int max = main.lvData[main.CurrQualityIndex].MaxLv, quality = main.lvData[main.CurrQualityIndex].Quality;
                        main.Exp += exp;
                        while (main.Level < max && main.Exp >= LevelUpExp(main.Level, quality)) { main.Exp -= LevelUpExp(main.Level, quality); main.Level++; }
                        foreach (var m in mats) R.Bag.Remove(m);
                        Me.Count(PermitType.UpgradeCard);
                        return v2 ? (object)Rc(main) : R;
                    }
                case ExchangeMethod.EvolveCard:
                    {
                        HeroConfig main; List<HeroConfig> mats;
                        UseCardsOf(out main, out mats);
                        if (main.CurrQualityIndex >= main.lvData.Count - 1) throw new Refuse("已经是最高品质");
                        var cost = T.EvolveCosts.FirstOrDefault(c => c._id == main.CurrQualityIndex.ToString());
                        Pay(cost != null ? cost.Coin : 0, 0);
                        main.CurrQualityIndex++;
                        foreach (var m in mats) R.Bag.Remove(m);
                        Me.Count(PermitType.Evolve);
                        return v2 ? (object)Rc(main) : R;
                    }
                case ExchangeMethod.SellCards:
                    {
                        var cards = v2 ? Req<List<string>>().Select(Card).ToList() : Req<List<int>>().Select(Card).ToList();
                        if (cards.Any(c => c.Locked)) throw new Refuse("收藏的卡牌不能出售");
                        if (cards.Count >= R.Bag.Count) throw new Refuse("至少要保留一张卡牌");
                        // The price as BagCardView shows it: worth × level × quality.
                        foreach (var c in cards) { Info.Coin += c.Worth * c.Level * c.lvData[c.CurrQualityIndex].Quality; R.Bag.Remove(c); }
                        return v2 ? (object)Info : R;
                    }
                case ExchangeMethod.LockHero:
                    {
                        int n = Req<int>();
                        var card = Card(Math.Abs(n) - 1);
                        card.Locked = n > 0;
                        return card.Locked ? "locked" : "unlocked";
                    }
                case ExchangeMethod.SetHeadCard:
                    Info.HeadCard = Card(Req<string>());
                    return Info;
                case ExchangeMethod.HeroSkillUpgrade:
                    {
                        HeroConfig card; int add = 1;
                        if (v2) { var p = Req<string>().Split(','); card = Card(p[0]); add = Math.Max(1, p.Length > 1 ? Int(p[1]) : 1); }
                        else card = Card(Req<int>());
                        int cost = 0;
                        // Each step costs the row two above the level it starts from, 100 where there is none, as the card detail shows it.
                        for (int l = card.SkillKill.Level; l < card.SkillKill.Level + add; l++)
                        {
                            var sl = T.SkillLevels.FirstOrDefault(x => x.Level == l + 2);
                            cost += sl == null ? 100 : sl.Coin;
                        }
                        Pay(cost, 0);
                        card.SkillKill.Level += add; card.SkillLevel += add;
                        Me.Count(PermitType.SkillUpdate);
                        return v2 ? (object)Rc(card) : R;
                    }
                case ExchangeMethod.FragmentCombining:
                    {
                        var f = v2 ? R.Fragments.FirstOrDefault(x => x._id == Req<string>()) : R.Fragments.ElementAtOrDefault(Req<int>());
                        if (f == null) throw new Refuse("没有这种碎片");
                        if (f.Count < f.CombineCount) throw new Refuse("碎片不足");
                        CheckBag(1);
                        f.Count -= f.CombineCount;
                        if (f.Count <= 0) R.Fragments.Remove(f);
                        var card = T.NewCard(f.TargetHeroId, f.TargetQualityIndex);
                        R.Bag.Add(card);
                        Me.Count(PermitType.Combin);
                        return v2 ? (object)new RewardConfig { roleInfo = Info, RewardCards = new List<HeroConfig> { card } } : R;
                    }
                case ExchangeMethod.AssignAide:
                    {
                        var u = Req<UseCards>();
                        var main = Card(u.MajorCard);
                        main.Mode = u.MaterialCards != null && u.MaterialCards.Count > 0 ? (int)HeroCardType.Aid : (int)HeroCardType.Other;
                        return R;
                    }
                case ExchangeMethod.DebugGetSpecificCard:
                    {
                        var p = Req<string>().Split('_');
                        CheckBag(1);
                        var card = T.NewCard(p[0], p.Length > 1 ? Int(p[1]) : 0, p.Length > 2 ? Int(p[2]) : 1);
                        if (card == null) throw new Refuse("没有这个武将");
                        R.Bag.Add(card);
                        return R;
                    }
                case ExchangeMethod.DebugGetSpecificFragment:
                    {
                        var p = Req<string>().Split('_');
                        var hero = T.HeroByIdOrName(p[0].EndsWith("碎片") ? p[0].Substring(0, p[0].Length - 2) : p[0]);
                        if (hero == null) throw new Refuse("没有这个武将");
                        AddFragment(hero, p.Length > 1 ? Int(p[1]) : 1);
                        return R.Fragments;
                    }
                case ExchangeMethod.DebugChangeRoleInfo:
                    {
                        var p = Req<string>().Split(',');
                        // What only a payment gives (diamonds, recharge total, VIP) is not for sale here either.
                        if (p[0] == "Diamond" || p[0] == "TotalCharge" || p[0] == "VIP") throw new Refuse("充值相关的数值不能修改");
                        var prop = typeof(RoleInfo).GetProperty(p[0]);
                        if (prop == null || prop.PropertyType != typeof(int) || p.Length < 2) throw new Refuse("无法修改");
                        prop.SetValue(Info, Int(p[1]));
                        return Info;
                    }
                case ExchangeMethod.DebugGetEnemy:
                    foreach (var e in T.Enemies) { e.Enemy.CurrHealth = Tables.MaxHealth(e.Enemy); e.Enemy.DeadTime = 0; }
                    return true;

                // ---- stages and fights
                case ExchangeMethod.GetStageInfo:
                    {
                        int cs = Req<int>();
                        var z = T.Stage(cs / 100, cs % 100);
                        if (z == null) throw new Refuse("关卡不存在");
                        return z;
                    }
                case ExchangeMethod.GetStageList:
                case ExchangeMethod.GetSimpleStageList:
                    {
                        int chapter = Req<int>();
                        return T.Stages.Where(z => chapter >= 31 ? z.Chapter >= 31 : z.Chapter == chapter).ToList();
                    }
                case ExchangeMethod.GetActivityChapterList: return T.Stages.Where(z => z.Chapter >= 31).ToList();
                case ExchangeMethod.GetMapStarList:
                    foreach (var z in T.Stages) if (Me.StageRecord.GetTimesByCS(z.Chapter, z.Stage) == 0 && Me.StageRecord.GetStarByCS(z.Chapter, z.Stage) == 0) Me.StageRecord.SetTimesByCS(z.Chapter, z.Stage, z.LastNum);
                    Me.StageRecord._id = R._id;
                    return Me.StageRecord;
                case ExchangeMethod.Fight:
                    {
                        int cs = Req<int>();
                        var z = T.Stage(cs / 100, cs % 100);
                        if (z == null) throw new Refuse("关卡不存在");
                        if (Info.Fatigue < z.Fatigue) throw new Refuse("体力不足");
                        CheckBag(4); // a fight needs four free places in the bag
                        return string.Format("金币({0});经验({1})", z.Coin, z.Exp) + (string.IsNullOrEmpty(z.Drop.UniqueCardsStr) ? "" : ";" + z.Drop.UniqueCardsStr);
                    }
                case ExchangeMethod.Win:
                    {
                        var w = Req<WinInfo>();
                        var rc = WinStage(w, 1);
                        return v2 ? (object)rc : R;
                    }
                case ExchangeMethod.WinTenTime:
                    {
                        var w = Req<WinInfo>();
                        if (Me.StageRecord.GetStarByCS(w.Chapter, w.Stage) < 3) throw new Refuse("三星才能扫荡");
                        int n = Math.Max(1, w.Count);
                        if (Info.LeftDateTime < n) throw new Refuse("一天只能扫荡" + Info.MaxLeftDateTime + "次");
                        Info.LeftDateTime -= n; // the day's sweeps (MapMessageView shows LeftDateTime/MaxLeftDateTime)
                        var z = T.Stage(w.Chapter, w.Stage);
                        var list = new List<ShaoDanRewardConfig>();
                        RewardConfig rc = null;
                        for (int i = 0; i < n; i++)
                        {
                            rc = WinStage(new WinInfo { Chapter = w.Chapter, Stage = w.Stage, Star = Me.StageRecord.GetStarByCS(w.Chapter, w.Stage) }, 1, rc);
                            list.Add(new ShaoDanRewardConfig { Coin = z.Coin, Exp = z.Exp });
                        }
                        return v2 ? (object)new GetShaoDanReward1Config { Rewards = rc, rewadlist = list } : new GetShaoDanRewardConfig { role = R, rewadlist = list };
                    }
                case ExchangeMethod.GetRoleZhen: return Other(Req<string>()).Role.DefaultZhen;
                case ExchangeMethod.SetDefaultZhen:
                    st.SetZhen(Me, Req<string>().Split('&')[0]);
                    return R.DefaultZhen;
                // Players are listed with their head card (the client shows it), so only roles that have one.
                case ExchangeMethod.RandomHelpRoles:
                    return st.ByRole.Values.Where(a => a != me && a.Role.RoleInfo.HeadCard != null).OrderBy(a => st.Rand.Next()).Take(3).Select(a => a.Role).ToList();
                case ExchangeMethod.GetHelperList:
                    return new Dictionary<int, List<Role>>
                    {
                        { 1, Me.Friends.Select(id => st.ByRole[id].Role).ToList() },
                        { 0, st.ByRole.Values.Where(a => a != me && !Me.Friends.Contains(a.Role._id) && a.Role.RoleInfo.HeadCard != null).Take(5).Select(a => a.Role).ToList() },
                    };
                case ExchangeMethod.IncreasePoint:
                    {
                        var p = Req<string>().Split(',');
                        Info.Point += p.Length > 1 ? Math.Max(0, Int(p[1])) : 0;
                        return Info.Point;
                    }
                case ExchangeMethod.TalentUpgrade:
                    {
                        int line = Req<int>();
                        if (line < 0 || line >= R.Talents.Count) throw new Refuse("没有这条天赋");
                        var t = R.Talents[line];
                        if (t.SP > 0) { PaySP(t.SP); t.SP = -t.SP; }
                        else
                        {
                            var eff = t.SubTalents.SelectMany(s => s.Effects).FirstOrDefault(e => e.SP > 0);
                            if (eff == null) throw new Refuse("天赋已满");
                            PaySP(eff.SP); eff.SP = -eff.SP;
                        }
                        return v2 ? (object)new RewardConfig { roleInfo = Info, Talents = R.Talents, RewardKillBooks = R.KillBooks } : R.Talents;
                    }
                case ExchangeMethod.ExchangeKillBook:
                    {
                        var def = T.KillBooks.FirstOrDefault(k => k._id == Req<string>());
                        if (def == null) throw new Refuse("没有这本天书");
                        if (Info.Lilian < def.GetTalent) throw new Refuse("历练不足");
                        Info.Lilian -= def.GetTalent;
                        var kb = R.KillBooks.FirstOrDefault(k => k._id == def._id);
                        if (kb == null) { kb = Serializer.DeepClone(def); kb.Count = 0; R.KillBooks.Add(kb); }
                        kb.Count++;
                        return new RewardConfig { roleInfo = Info, RewardKillBooks = R.KillBooks };
                    }
                case ExchangeMethod.ExchangeKBookToSp:
                    {
                        // The talent bible (ValentBibleGridItem) trades the book's GetTalent talent points for one bead of it.
                        var def = T.KillBooks.FirstOrDefault(k => k._id == Req<string>());
                        if (def == null) throw new Refuse("没有这本天书");
                        PaySP(def.GetTalent);
                        var kb = R.KillBooks.FirstOrDefault(k => k._id == def._id);
                        if (kb == null) { kb = Serializer.DeepClone(def); kb.Count = 0; R.KillBooks.Add(kb); }
                        kb.Count++;
                        return new RewardConfig { roleInfo = Info, RewardKillBooks = R.KillBooks };
                    }

                // ---- arena (PvP), mail / notices
                case ExchangeMethod.GetPvPRivalList:
                    {
                        st.RankPvP();
                        int myRank = Info.jjcRank;
                        // Rivals are roles with a team to fight.
                        return st.ByRole.Values.Where(a => a != me && a.Role.DefaultZhen.Waves[0].Heros.Count > 0).OrderBy(a => Math.Abs(a.Role.RoleInfo.jjcRank - myRank)).Take(3)
                            .ToDictionary(a => a.Role.RoleInfo.jjcRank, a => a.Role);
                    }
                case ExchangeMethod.GetPvPTop10:
                    st.RankPvP();
                    return st.ByRole.Values.Where(a => a.Role.RoleInfo.HeadCard != null).OrderBy(a => a.Role.RoleInfo.jjcRank).Take(10).ToDictionary(a => a.Role.RoleInfo.jjcRank, a => a.Role);
                case ExchangeMethod.GetPvPAround:
                    {
                        st.RankPvP();
                        int myRank = Info.jjcRank;
                        return st.ByRole.Values.Where(a => Math.Abs(a.Role.RoleInfo.jjcRank - myRank) <= 3).ToDictionary(a => a.Role.RoleInfo.jjcRank, a => a.Role);
                    }
                case ExchangeMethod.PvPFinish:
                    {
                        var j = Req<JjcSaveConfig>();
                        var other = Other(j.thisRoleID);
                        if (Info.LeftJJCNum <= 0) throw new Refuse("挑战次数不足");
                        Info.LeftJJCNum--;
                        int delta = j.winNum > 0 ? 20 : -10;
                        Info.jjcScore = Math.Max(0, Info.jjcScore + delta);
                        other.Role.RoleInfo.jjcScore = Math.Max(0, other.Role.RoleInfo.jjcScore - delta);
                        j.mRoleID = R._id; j.thisRoleID = R._id; j.Nick = R.Nick; j.BeginTime = DateTime.UtcNow; j.jjcScore = Info.jjcScore; // kept in the rival's records: the one to take revenge on
                        j.winNum = delta > 0 ? -1 : 1; // ... and its result from the rival's side, as its record list reads it (RecorItemView: 1 a win)
                        Dictionary<int, JjcSaveConfig> log;
                        if (!other.Role.jjcInfoList.TryGetValue(R._id, out log)) other.Role.jjcInfoList[R._id] = log = new Dictionary<int, JjcSaveConfig>();
                        log[log.Count] = j;
                        Me.Count(PermitType.Jjc);
                        st.RankPvP();
                        return R;
                    }
                case ExchangeMethod.Revenge:
                case ExchangeMethod.SearchRoleById:
                    return Other(Req<string>()).Role;
                case ExchangeMethod.SearchRole:
                    {
                        var a = st.ByNick(Req<string>() ?? string.Empty);
                        if (a == null) throw new Refuse("查无此人");
                        return a.Role;
                    }
                case ExchangeMethod.GetNoticeList: return Me.Mail;
                case ExchangeMethod.ReadedNotice:
                    {
                        string id = Req<string>();
                        var n = Me.Mail.FirstOrDefault(x => x._id == id);
                        if (n == null) throw new Refuse("邮件不存在");
                        var rc = n.IsRead || string.IsNullOrEmpty(n.GitSt) ? Rc() : Give(n.GitSt);
                        n.IsRead = true;
                        return v2 ? (object)rc : R;
                    }

                // ---- strong enemies
                case ExchangeMethod.GetEnemyList: return T.Enemies.Where(e => e.Enemy.CurrHealth > 0).ToList();
                case ExchangeMethod.GetStrongEnemy:
                    {
                        string id = Req<string>();
                        var e = T.Enemies.FirstOrDefault(x => x._id == id);
                        if (e == null) throw new Refuse("敌人已离开");
                        return e;
                    }
                case ExchangeMethod.WinToEnemy:
                    {
                        var p = Req<string>().Split(',');
                        var e = T.Enemies.FirstOrDefault(x => x._id == p[0]);
                        if (e == null || e.Enemy.CurrHealth <= 0) throw new Refuse("敌人已离开");
                        int hp = p.Length > 1 ? Math.Max(0, Int(p[1])) : 0;
                        e.Enemy.CurrHealth = Math.Max(0, e.Enemy.CurrHealth - hp);
                        var tm = e.Teamer.FirstOrDefault(x => x.RoleId == R._id);
                        if (tm == null) e.Teamer.Add(tm = new TeamerRole { RoleId = R._id, RoleName = R.Nick, HeadId = Info.HeadCard != null ? Info.HeadCard.AideId : string.Empty });
                        tm.AttackNum++; tm.AttackHp += hp;
                        // Every fight against a boss gives a card of its hero (the win panel shows the cards got), the kill its coins and exp too.
                        string reward = string.Format("卡牌({0},1,1)", e.Enemy.Hero.Name);
                        if (e.Enemy.CurrHealth == 0) { e.Enemy.DeadTime = DateTime.UtcNow.Ticks; reward += string.Format(";金币({0});经验({1})", e.Enemy.Coin, e.Enemy.Exp); Me.Count(PermitType.WinEnemy); }
                        RewardConfig rc = Give(reward);
                        return v2 ? (object)rc : (rc.RewardCards ?? new List<HeroConfig>());
                    }

                // ---- friends
                case ExchangeMethod.GetFriendList: return Friends();
                case ExchangeMethod.SendInvite: Invite(Other(Req<string>())); return Friends();
                case ExchangeMethod.SendInviteByNick:
                    {
                        var a = st.ByNick(Req<string>() ?? string.Empty);
                        if (a == null) throw new Refuse("查无此人");
                        Invite(a);
                        return new FriendConfig { _id = R._id, Friends = Me.Friends.ToList(), Invites = Me.Invites.ToList() };
                    }
                case ExchangeMethod.AcceptInvite:
                    {
                        var a = Other(Req<string>());
                        if (!Me.Invites.Remove(a.Role._id)) throw new Refuse("没有这个好友请求");
                        MakeFriends(Me, a);
                        return Friends();
                    }
                case ExchangeMethod.RefuseInvite:
                    Me.Invites.Remove(Other(Req<string>()).Role._id);
                    return Friends();
                case ExchangeMethod.RemoveFriend:
                    {
                        var a = Other(Req<string>());
                        Me.Friends.Remove(a.Role._id); a.Friends.Remove(R._id);
                        return Friends();
                    }

                // ---- shops, VIP, recharge
                case ExchangeMethod.ShopItemBuy:
                    {
                        string id = Req<string>();
                        var item = T.Shop.Concat(T.ShopVip).FirstOrDefault(s => s._id == id);
                        if (item == null) throw new Refuse("没有这件商品");
                        BuyShopItemType kind;
                        Enum.TryParse(id, out kind);
                        int tier = T.ShopVip.Contains(item) ? Int(id.Replace("VipGit", "")) : -1; // VipView buys the VIP gift here
                        if (tier >= 0 && Info.VIP < tier) throw new Refuse("无法购买，当前VIP等级不够");
                        if (tier >= 0 && !Info.VipGitList[tier]) throw new Refuse("您已购买，不可多次购买");
                        Pay(0, item.currPrice);
                        if (tier >= 0) { Info.VipGitList[tier] = false; Give(item.GitSt); }
                        int v = item.effectValue;
                        switch (kind)
                        {
                            case BuyShopItemType.MaxBag: Info.MaxBag += v; break;
                            case BuyShopItemType.Coin: Info.Coin += v; Info.BuyMoneyNum++; break;
                            case BuyShopItemType.Fatigue: Info.Fatigue += v; Info.BuyFatigueNum++; break;
                            case BuyShopItemType.LeftJJCNum: Info.LeftJJCNum += v; Info.BuyJjcNum++; break;
                            case BuyShopItemType.MaxFriend: Info.MaxFriend += v; break;
                            case BuyShopItemType.FloorNum: Info.BuyFloorNum++; Me.StageRecord.AddTimesForFloor(v); break;
                            case BuyShopItemType.StageNum: Info.BuyStageNum++; break;
                        }
                        return v2 ? (object)Rc() : Info;
                    }
                case ExchangeMethod.ShopVIPBuy:
                    {
                        string id = Req<string>();
                        var item = T.ShopVip.FirstOrDefault(s => s._id == id);
                        if (item == null) throw new Refuse("没有这件商品");
                        if (Info.VIP < Int(id.Replace("VipGit", ""))) throw new Refuse("VIP等级不足");
                        Pay(0, item.currPrice);
                        Give(item.GitSt);
                        return Info;
                    }
                case ExchangeMethod.BuyShopChest:
                    {
                        int vip = Req<int>();
                        var cfg = T.Vip.FirstOrDefault(x => x.VIP == vip);
                        if (cfg == null) throw new Refuse("没有这个礼包");
                        if (Info.VIP < vip) throw new Refuse("VIP等级不足");
                        int i = T.Vip.IndexOf(cfg);
                        if (!Info.VipGitList[i]) throw new Refuse("礼包已领取");
                        Info.VipGitList[i] = false;
                        return Give(cfg.Gift);
                    }
                case ExchangeMethod.GetShopItemList: return ShopItems(false);
                case ExchangeMethod.UpdateShopItemList:
                    {
                        var cost = T.Shop.FirstOrDefault(s => s._id == BuyShopItemType.ShopRefleshCost.ToString());
                        Pay(0, cost != null ? cost.currPrice : 0);
                        var list = ShopItems(true);
                        list.Reward = Rc();
                        return list;
                    }
                case ExchangeMethod.BuyShopItem:
                    {
                        var p = Req<string>().Split(',');
                        var type = (ShopItemType)Int(p[0]);
                        List<ShopItemConfig> items;
                        var item = ShopItems(false).ShopItemList.TryGetValue(type, out items) ? items.FirstOrDefault(i => i._id == (p.Length > 1 ? p[1] : "")) : null;
                        if (item == null) throw new Refuse("没有这件商品");
                        if (item.IsBuy) throw new Refuse("已经购买过了");
                        switch (type)
                        {
                            case ShopItemType.CoinNum: Pay(item.Coin, 0); break;
                            case ShopItemType.DiamondNum: Pay(0, item.Diamond); break;
                            case ShopItemType.WinNum: if (Info.WinCount < item.Win) throw new Refuse("胜场不足"); Info.WinCount -= item.Win; break;
                            case ShopItemType.LilianNum: if (Info.Lilian < item.Lilian) throw new Refuse("历练不足"); Info.Lilian -= item.Lilian; break;
                            default: if (Info.VIP < 5) throw new Refuse("VIP等级不足"); break;
                        }
                        item.IsBuy = true;
                        string what;
                        if (item.ItemName.EndsWith("碎片")) what = string.Format("碎片({0},{1})", item.ItemName, item.ItemCount);
                        else if (T.ShopItemRewards.TryGetValue(item.ItemName, out what)) what = string.Join(";", Enumerable.Repeat(what, Math.Max(1, item.ItemCount)));
                        else what = string.Empty;
                        return Give(what);
                    }
                case ExchangeMethod.Charge:
                    // Billing stays in force: no payment reaches this stand-in, so a recharge never goes through.
                    throw new Refuse("充值未完成：没有收到付款");

                // ---- daily login, tasks, activities, codes
                case ExchangeMethod.GetDailyLoginRewardsList:
                    return T.DailyLogin.Select((d, i) => new DailyLoginRewardsConfig
                    {
                        _id = d._id, RewardSt = d.RewardSt, day = i + 1,
                        IsGetReward = i + 1 < Me.LoginDays || (i + 1 == Me.LoginDays && Me.DailyClaimed) ? 2 : i + 1 == Me.LoginDays ? 1 : 0,
                    }).ToList();
                case ExchangeMethod.GainDailyLoginRewards:
                    {
                        if (Me.DailyClaimed) throw new Refuse("今日奖励已领取");
                        var d = T.DailyLogin[(Me.LoginDays - 1) % T.DailyLogin.Count];
                        Me.DailyClaimed = true;
                        Info.RecordRewardDays = Me.LoginDays;
                        Info.LastSiginTimeSpam = DateTime.UtcNow.Ticks;
                        var rc = Give(d.RewardSt);
                        return v2 ? (object)rc : R;
                    }
                case ExchangeMethod.GainTaskReward:
                    {
                        string id = Req<string>();
                        st.RefreshTasks(Me);
                        var task = R.CurrTasks.Values.SelectMany(l => l).FirstOrDefault(t => t._id == id);
                        if (task == null) throw new Refuse("没有这个任务");
                        if (task.IsFinish == 2) throw new Refuse("奖励已领取");
                        if (task.IsFinish != 1) throw new Refuse("任务尚未完成");
                        task.IsFinish = 2;
                        var rc = Give(task.Reward);
                        st.RefreshTasks(Me);
                        rc.CurrTasks = R.CurrTasks;
                        return v2 ? (object)rc : R;
                    }
                case ExchangeMethod.GetActivityList:
                    return T.Activities.Select(x =>
                    {
                        var c = Serializer.DeepClone(x);
                        c.LastGainRewardTime = Me.ActivityTicks(x._id);
                        return c;
                    }).ToList();
                case ExchangeMethod.GainAcitivtyReward:
                    {
                        string id = Req<string>();
                        var x = T.Activities.FirstOrDefault(a => a._id == id);
                        if (x == null) throw new Refuse("没有这个活动");
                        var c = Serializer.DeepClone(x);
                        c.LastGainRewardTime = Me.ActivityTicks(id);
                        if (c.IsRewardCanGet != 2) throw new Refuse("现在不能领取");
                        Me.ActivityTimes[id] = DateTime.UtcNow.Ticks;
                        return Give(x.Rewards);
                    }
                case ExchangeMethod.UseActivationCode:
                    {
                        string code = (Req<string>() ?? string.Empty).Trim();
                        string reward;
                        if (!T.ActivationCodes.TryGetValue(code, out reward)) throw new Refuse("激活码无效");
                        if (R.AllRewardList.ContainsKey("code_" + code)) throw new Refuse("激活码已使用");
                        R.AllRewardList["code_" + code] = 1;
                        return Give(reward);
                    }

                // ---- guilds
                case ExchangeMethod.CreateSociaty:
                    {
                        var p = Req<string>().Split(new[] { "|||" }, StringSplitOptions.None);
                        string name = p[0].Trim();
                        if (name.Length == 0) throw new Refuse("请输入公会名称");
                        if (st.GuildOf(Me) != null) throw new Refuse("已经加入公会");
                        if (st.Guilds.Any(g => g.Name == name)) throw new Refuse("公会名称已被使用");
                        Pay(T.Raw["createGuildCost"].IsInt ? (int)T.Raw["createGuildCost"] : 0, 0); // the create form's coins (CreatGuildView.costCoin)
                        var sc = st.NewGuild(Me, name, p.Length > 1 ? p[1] : "", p.Length > 2 ? p[2] : "", p.Length > 3 ? p[3] : "");
                        return new KeyValuePair<SociatyConfig, RewardConfig>(sc, Rc());
                    }
                case ExchangeMethod.GetSociatyList: return st.Guilds;
                case ExchangeMethod.GetSociatyByName:
                    {
                        string key = Req<string>() ?? string.Empty;
                        return st.Guilds.Where(g => g.Name.Contains(key)).ToList();
                    }
                case ExchangeMethod.GetSociatyByRoleId: return st.GuildOf(Me) ?? new SociatyConfig { Members = new List<SociatyMemberConfig>() };
                case ExchangeMethod.AddSociatyByScId:
                    {
                        string id = Req<string>();
                        var sc = st.Guilds.FirstOrDefault(g => g._id == id);
                        if (sc == null) throw new Refuse("公会不存在");
                        if (st.GuildOf(Me) != null) throw new Refuse("已经加入公会");
                        if (sc.HaveMember >= sc.MaxMember) throw new Refuse("公会人数已满");
                        st.JoinGuild(sc, Me, SociatyMemberJob.Members, false);
                        return Info.ApplySociatyList; // the application waits for the guild's leader (AgreeAddSociaty)
                    }
                case ExchangeMethod.CancelAddSociaty:
                    {
                        string id = Req<string>();
                        var sc = st.Guilds.FirstOrDefault(g => g._id == id);
                        if (sc != null) sc.Members.RemoveAll(m => m._id == R._id && !m.PassVerify);
                        Info.ApplySociatyList.Remove(id);
                        return Info.ApplySociatyList;
                    }
                case ExchangeMethod.LeaveSociaty:
                    {
                        var sc = MyGuild();
                        if (sc.CreaterId == R._id) throw new Refuse("会长不能退出公会，请解散公会");
                        sc.Members.RemoveAll(m => m._id == R._id);
                        Info.SociatyId = string.Empty;
                        return true;
                    }
                case ExchangeMethod.DissolveSociaty:
                    {
                        var sc = MyGuild();
                        if (sc.CreaterId != R._id) throw new Refuse("只有会长可以解散公会");
                        foreach (var m in sc.Members) { Account a; if (st.ByRole.TryGetValue(m._id, out a)) { a.Role.RoleInfo.SociatyId = string.Empty; a.Role.RoleInfo.ApplySociatyList.Remove(sc._id); } }
                        st.Guilds.Remove(sc);
                        return true;
                    }
                case ExchangeMethod.GetAddSociatyList: return MyGuild().Members.Where(m => !m.PassVerify).ToList();
                case ExchangeMethod.AgreeAddSociaty:
                    {
                        var p = Req<string>().Split(',');
                        var sc = Manage();
                        var m = sc.Members.FirstOrDefault(x => x._id == p[0] && !x.PassVerify);
                        if (m == null) throw new Refuse("没有这个申请");
                        var a = Other(m._id);
                        if (p.Length > 1 && p[1] == "0" && st.GuildOf(a) == null) st.JoinGuild(sc, a, SociatyMemberJob.Members, true);
                        else { sc.Members.Remove(m); a.Role.RoleInfo.ApplySociatyList.Remove(sc._id); }
                        return sc;
                    }
                case ExchangeMethod.RemoveSociatyMember:
                    {
                        string id = Req<string>();
                        var sc = Manage();
                        if (id == sc.CreaterId || id == R._id) throw new Refuse("不能移除会长");
                        if (sc.Members.RemoveAll(m => m._id == id) == 0) throw new Refuse("没有这个成员");
                        Other(id).Role.RoleInfo.SociatyId = string.Empty;
                        sc.RemovedMemberCount++; sc.LastGetRemoveCount = DateTime.UtcNow.Ticks;
                        return sc;
                    }
                case ExchangeMethod.EnhanceSociatyMember:
                    {
                        string id = Req<string>();
                        var sc = MyGuild();
                        if (sc.CreaterId != R._id) throw new Refuse("只有会长可以晋升成员");
                        var m = sc.Members.FirstOrDefault(x => x._id == id && x.PassVerify);
                        if (m == null) throw new Refuse("没有这个成员");
                        if (m.Job == SociatyMemberJob.Chairman) throw new Refuse("不能晋升会长");
                        m.Job = SociatyMemberJob.Vice_Chairman;
                        return sc;
                    }
                case ExchangeMethod.ModifySociatyInfo:
                    {
                        var p = Req<string>().Split(new[] { "|||" }, StringSplitOptions.None);
                        var sc = Manage();
                        if (p.Length > 0 && p[0].Trim() != "") sc.Slogan = p[0];
                        if (p.Length > 1 && p[1].Trim() != "") sc.Desc = p[1];
                        if (p.Length > 2 && p[2].Trim() != "") sc.IcoInfo = p[2];
                        return sc;
                    }
            }
            throw new Refuse("服务器不处理该请求：" + method);
        }

        // ---- helpers

        RewardConfig Rc(params HeroConfig[] changed)
        {
            return new RewardConfig { roleInfo = Info, RewardCards = changed.Length > 0 ? changed.ToList() : null };
        }

        void Pay(int coin, int diamond)
        {
            if (Info.Coin < coin) throw new Refuse("金币不足");
            if (Info.Diamond < diamond) throw new Refuse("元宝不足");
            Info.Coin -= coin; Info.Diamond -= diamond;
        }

        // Stamina as the client counts it (FatigueTimer): Fatigue at RecordFatigueTime and a point for each 10 minutes since, up to
        // MaxFatigue. Brought up to now before a request spends or grants any, keeping the part of a point under way.
        void Refill()
        {
            long now = DateTime.UtcNow.Ticks, step = TimeSpan.TicksPerMinute * 10, points = Math.Max(0, (now - Info.RecordFatigueTime) / step);
            if (Info.Fatigue + points >= Info.MaxFatigue) { Info.Fatigue = Math.Max(Info.Fatigue, Info.MaxFatigue); Info.RecordFatigueTime = now; }
            else { Info.Fatigue += (int)points; Info.RecordFatigueTime += points * step; }
        }

        void PaySP(int sp)
        {
            if (Info.SP < sp) throw new Refuse("天赋点不足");
            Info.SP -= sp;
        }

        // The level table as UIDataManager.GetLevelUpExp reads it: row by level, column by quality, both clamped.
        int LevelUpExp(int level, int quality)
        {
            var row = T.LevelData[Math.Max(0, Math.Min(level - 1, T.LevelData.Count - 1))].LevelUpExp;
            return row[Math.Max(0, Math.Min(quality - 1, row.Count - 1))];
        }

        void CheckBag(int n) { if (R.Bag.Count + n > Info.MaxBag) throw new Refuse("武将数量已达上限，请先整理"); }

        void UseCardsOf(out HeroConfig main, out List<HeroConfig> mats)
        {
            if (v2)
            {
                var u = Req<UseCards1>();
                main = Card(u.MajorCard);
                mats = (u.MaterialCards ?? new List<string>()).Select(Card).ToList();
            }
            else
            {
                var u = Req<UseCards>();
                main = Card(u.MajorCard);
                mats = (u.MaterialCards ?? new List<int>()).Select(Card).ToList();
            }
            if (mats.Contains(main)) throw new Refuse("主卡不能作为材料");
            if (mats.Any(m => m.Locked)) throw new Refuse("收藏的卡牌不能作为材料");
        }

        object DrawCards(GetNewCardType type)
        {
            int n = type == GetNewCardType.Point10 || type == GetNewCardType.Diamond10 || type == GetNewCardType.ProbDiamond10 ? 10 : 1;
            CheckBag(n);
            PriceConfig price;
            // A single gold or famous draw is free once its free hours have passed since the last free one, as the store shows it (StoreGetCardTime).
            long now = DateTime.UtcNow.Ticks;
            bool free = type == GetNewCardType.Diamond ? Info.LastGetDiamondCardTick + TimeSpan.TicksPerHour * Info.GetDiamondCardFreeHour <= now
                : type == GetNewCardType.ProbDiamond && Info.LastGetProbDiamodCardTick + TimeSpan.TicksPerHour * Info.GetProbDiamondCardFreeHour <= now;
            if (T.Prices.TryGetValue(type, out price) && !free)
            {
                if (price.Unit == UnitType.FriendPoint) { if (Info.Point < price.Price) throw new Refuse("友情点不足"); Info.Point -= price.Price; }
                else if (price.Unit == UnitType.Coin) Pay(price.Price, 0);
                else Pay(0, price.Price);
            }
            bool diamond = type >= GetNewCardType.Diamond;
            var cards = new List<HeroConfig>();
            for (int i = 0; i < n; i++)
            {
                string hero = price != null && !string.IsNullOrEmpty(price.HeroName) && st.Rand.Next(100) < 30 ? price.HeroName : T.Heroes[st.Rand.Next(T.Heroes.Count)]._id;
                var card = T.NewCard(hero, diamond ? st.Rand.Next(1, 3) : st.Rand.Next(0, 2));
                R.Bag.Add(card);
                cards.Add(card);
            }
            if (free && type == GetNewCardType.Diamond) Info.LastGetDiamondCardTick = now;
            if (free && type == GetNewCardType.ProbDiamond) Info.LastGetProbDiamodCardTick = now;
            Me.Count(PermitType.GetNewCard, n);
            return v2 ? (object)new RewardConfig { roleInfo = Info, RewardCards = cards } : R;
        }

        RewardConfig WinStage(WinInfo w, int times, RewardConfig sum = null)
        {
            var z = T.Stage(w.Chapter, w.Stage);
            if (z == null) throw new Refuse("关卡不存在");
            if (Info.Fatigue < z.Fatigue) throw new Refuse("体力不足");
            Info.Fatigue -= z.Fatigue;
            var rec = Me.StageRecord;
            rec.SetStarByCS(w.Chapter, w.Stage, Math.Max(rec.GetStarByCS(w.Chapter, w.Stage), Math.Max(1, Math.Min(3, w.Star))));
            rec.SetTimesByCS(w.Chapter, w.Stage, rec.GetTimesByCS(w.Chapter, w.Stage) - 1);
            // LastChapter/LastStage is the furthest stage won (the client unlocks the one after it; stage 8 clears the chapter).
            if (w.Chapter < 30 && (w.Chapter > Info.LastChapter || (w.Chapter == Info.LastChapter && w.Stage > Info.LastStage)))
            { Info.LastChapter = w.Chapter; Info.LastStage = w.Stage; }
            Info.WinCount++;
            Info.Lilian += z.Lilian;
            Me.Count(PermitType.Win);
            if (w.Chapter == 30) Me.Count(PermitType.WinToFloor);
            var rc = Give(string.Format("金币({0});经验({1});元宝({2})", z.Coin, z.Exp, z.Diamond) + (string.IsNullOrEmpty(z.Drop.UniqueCardsStr) || Info.MaxBag <= R.Bag.Count ? "" : ";" + z.Drop.UniqueCardsStr));
            if (sum != null)
            {
                if (rc.RewardCards != null) (sum.RewardCards = sum.RewardCards ?? new List<HeroConfig>()).AddRange(rc.RewardCards);
                if (rc.RewardFragments != null) (sum.RewardFragments = sum.RewardFragments ?? new List<FragmentConfig>()).AddRange(rc.RewardFragments);
                return sum;
            }
            return rc;
        }

        /// <summary>Applies a reward text such as "金币(500);经验(20);卡牌(赵云,1,1);碎片(吕布碎片,2)" to the role.</summary>
        RewardConfig Give(string rewardSt)
        {
            var rc = Rc();
            foreach (var item in (rewardSt ?? string.Empty).Split(new[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = item.Split(new[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
                if (kv.Length < 2) continue;
                var args = kv[1].Split(new[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                int n = Int(args[0]);
                switch (kv[0])
                {
                    case "金币": Info.Coin += n; break;
                    case "元宝": Info.Diamond += n; break;
                    case "体力": Info.Fatigue += n; break;
                    case "友情点": Info.Point += n; break;
                    case "经验": AddExp(n); break;
                    case "卡牌":
                        {
                            int count = args.Length > 3 ? Int(args[3]) : 1;
                            for (int i = 0; i < count && R.Bag.Count < Info.MaxBag; i++)
                            {
                                var card = T.NewCard(args[0], args.Length > 2 ? Math.Max(0, Int(args[2]) - 1) : 0);
                                if (card == null) break;
                                R.Bag.Add(card);
                                (rc.RewardCards = rc.RewardCards ?? new List<HeroConfig>()).Add(card);
                            }
                            break;
                        }
                    case "碎片":
                        {
                            string name = args[0].EndsWith("碎片") ? args[0].Substring(0, args[0].Length - 2) : args[0];
                            var hero = T.HeroByIdOrName(name);
                            if (hero == null) break;
                            int count = args.Length > 1 ? Int(args[1]) : 1;
                            var f = AddFragment(hero, count);
                            var delta = Serializer.DeepClone(f); delta.Count = count;
                            (rc.RewardFragments = rc.RewardFragments ?? new List<FragmentConfig>()).Add(delta);
                            break;
                        }
                }
            }
            return rc;
        }

        FragmentConfig AddFragment(HeroConfig hero, int count)
        {
            var f = R.Fragments.FirstOrDefault(x => x.TargetHeroId == hero._id);
            if (f == null) R.Fragments.Add(f = new FragmentConfig { _id = "f_" + hero._id, Name = hero.Name + "碎片", TargetHeroName = hero.Name, TargetHeroId = hero._id, CombineCount = 15, Exp = 100, TargetQualityIndex = 0 });
            f.Count += count;
            return f;
        }

        void AddExp(int exp)
        {
            Info.Exp += exp;
            while (Info.Exp >= Info.LvExp && Info.LvExp > 0)
            {
                Info.Exp -= Info.LvExp;
                Info.Level++;
                Info.LvExp = 100 * Info.Level;
                Info.Fatigue = Math.Max(Info.Fatigue, Info.MaxFatigue);
                Info.Leadership += 2;
            }
        }

        FriendBag Friends()
        {
            return new FriendBag { Friends = Me.Friends.Select(id => st.ByRole[id].Role).ToList(), Invites = Me.Invites.Select(id => st.ByRole[id].Role).ToList() };
        }

        void Invite(Account a)
        {
            if (a == Me) throw new Refuse("不能添加自己为好友");
            if (Me.Friends.Contains(a.Role._id)) throw new Refuse("已经是好友了");
            if (Me.Friends.Count >= Info.MaxFriend) throw new Refuse("好友数量已达上限");
            if (a.IsNpc) { MakeFriends(Me, a); return; } // a server player accepts at once
            if (!a.Invites.Contains(R._id)) a.Invites.Add(R._id);
        }

        static void MakeFriends(Account a, Account b)
        {
            if (!a.Friends.Contains(b.Role._id)) a.Friends.Add(b.Role._id);
            if (!b.Friends.Contains(a.Role._id)) b.Friends.Add(a.Role._id);
            a.Invites.Remove(b.Role._id); b.Invites.Remove(a.Role._id);
        }

        SociatyConfig MyGuild() { var sc = st.GuildOf(Me); if (sc == null) throw new Refuse("尚未加入公会"); return sc; }

        SociatyConfig Manage()
        {
            var sc = MyGuild();
            var m = sc.Members.FirstOrDefault(x => x._id == R._id);
            if (m == null || m.Job > SociatyMemberJob.Vice_Chairman) throw new Refuse("没有管理权限");
            return sc;
        }

        ShopItemListConfig ShopItems(bool renew)
        {
            if (Me.ShopItems == null || renew)
                Me.ShopItems = new ShopItemListConfig
                {
                    _id = R._id, LastGetNewItemTime = DateTime.UtcNow.Ticks,
                    ShopItemList = T.ShopItems.ToDictionary(kv => kv.Key, kv => kv.Value.Select(i => Serializer.DeepClone(i)).ToList()),
                };
            return Me.ShopItems;
        }

        /// <summary>The badges that the reply header carries, in NoticeTypeEnum order.</summary>
        public List<int> Notices()
        {
            if (me == null) return null;
            var l = new List<int>(new int[8]);
            l[(int)NoticeTypeEnum.Mail] = me.Mail.Any(m => !m.IsRead) ? 1 : 0;
            l[(int)NoticeTypeEnum.CheckOut] = me.DailyClaimed ? 0 : 1;
            l[(int)NoticeTypeEnum.Task] = me.Role.CurrTasks.Values.SelectMany(t => t).Any(t => t.IsFinish == 1) ? 1 : 0;
            l[(int)NoticeTypeEnum.Friend] = me.Invites.Count > 0 ? 1 : 0;
            return l;
        }

        // Tasks follow what the request counted; a reward carries them, as the client reads its task list from rewards.
        public void AfterRequest(object result)
        {
            if (me == null) return;
            st.RefreshTasks(me);
            var rc = result as RewardConfig;
            if (rc != null) rc.CurrTasks = me.Role.CurrTasks;
        }
    }
}
