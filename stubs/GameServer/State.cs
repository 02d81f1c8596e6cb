// Game server stand-in: the configuration tables read from data.json and the accounts and roles kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using ProtoBuf;

namespace GameServer
{
    /// <summary>The made-up configuration tables, read once from data.json.</summary>
    public class Tables
    {
        public JsonData Raw;
        public string Version;
        public List<HeroConfig> Heroes = new List<HeroConfig>();
        public List<ZhenConfig> Stages = new List<ZhenConfig>();
        public Dictionary<string, string> SkillDesc = new Dictionary<string, string>();
        public Dictionary<string, string> SkillUpDesc = new Dictionary<string, string>();
        public Dictionary<string, string> ShopItemRewards = new Dictionary<string, string>();
        public Dictionary<string, string> ActivationCodes = new Dictionary<string, string>();
        public Dictionary<GetNewCardType, PriceConfig> Prices = new Dictionary<GetNewCardType, PriceConfig>();
        public Dictionary<ShopItemType, List<ShopItemConfig>> ShopItems = new Dictionary<ShopItemType, List<ShopItemConfig>>();
        public Dictionary<string, NpcDialogConfig> NpcDialogs = new Dictionary<string, NpcDialogConfig>();
        public List<EnimyCreateConfig> Enemies = new List<EnimyCreateConfig>();
        public List<SkillLevelConfig> SkillLevels;
        public List<HeroUpGradeConfig> HeroUpGrades;
        public List<EvolveCardCostConfig> EvolveCosts;
        public List<LevelDataConfig> LevelData;
        public List<ShopConfig> Shop, ShopVip;
        public List<ChargeConfig> Charges;
        public List<VIPConfig> Vip;
        public List<TaskTableConfig> Tasks;
        public List<DailyLoginRewardsConfig> DailyLogin;
        public List<NoticeConfig> Mail;
        public List<ActivityConfig> Activities;
        public List<KillBookConfig> KillBooks;
        public List<TalentConfig> Talents;
        public List<LianXieSkillConfig> LianXie;
        public List<string> Tips, RandomNames, InitCards, Limits;
        public ShowCardConfig ShowCard;

        static List<T> Map<T>(JsonData d) { return JsonMapper.ToObject<List<T>>(d.ToJson()); }
        static int I(JsonData d, string k, int def = 0) { return d.Keys.Contains(k) ? (int)d[k] : def; }
        static double D(JsonData d, string k) { return d[k].IsInt ? (int)d[k] : (double)d[k]; }
        static string S(JsonData d, string k) { return d.Keys.Contains(k) ? (string)d[k] : string.Empty; }
        static List<string> Strings(JsonData d) { var l = new List<string>(); for (int i = 0; i < d.Count; i++) l.Add((string)d[i]); return l; }

        public static Tables Load(string path)
        {
            var t = new Tables();
            var j = t.Raw = JsonMapper.ToObject(File.ReadAllText(path));
            t.Version = (string)j["version"];
            for (int i = 0; i < j["heroes"].Count; i++) t.Heroes.Add(t.MakeHero(j["heroes"][i]));
            // The client looks a kill skill's upgrade text up by "<hero>的必杀技" (UITool.GetSkillKillUpDesc).
            foreach (var h in t.Heroes) t.SkillUpDesc[h.Name + "的必杀技"] = (string)j["skillUpDesc"];
            foreach (string k in j["shopItemRewards"].Keys) t.ShopItemRewards[k] = (string)j["shopItemRewards"][k];
            foreach (string k in j["activationCodes"].Keys) t.ActivationCodes[k] = (string)j["activationCodes"][k];
            foreach (string k in j["prices"].Keys)
            {
                var p = j["prices"][k];
                t.Prices[(GetNewCardType)Enum.Parse(typeof(GetNewCardType), k)] = new PriceConfig { Price = (int)p["Price"], Unit = (UnitType)(int)p["Unit"], HeroName = S(p, "HeroName") };
            }
            foreach (string k in j["shopItems"].Keys) t.ShopItems[(ShopItemType)Enum.Parse(typeof(ShopItemType), k)] = Map<ShopItemConfig>(j["shopItems"][k]);
            foreach (string k in j["npcDialogs"].Keys) t.NpcDialogs[k] = new NpcDialogConfig { _id = k, DialogList = Map<DialogConfig>(j["npcDialogs"][k]) };
            t.SkillLevels = Map<SkillLevelConfig>(j["skillLevels"]);
            t.HeroUpGrades = Map<HeroUpGradeConfig>(j["heroUpGrades"]);
            t.EvolveCosts = Map<EvolveCardCostConfig>(j["evolveCosts"]);
            t.LevelData = Map<LevelDataConfig>(j["levelData"]);
            t.Shop = Map<ShopConfig>(j["shop"]);
            t.ShopVip = Map<ShopConfig>(j["shopVip"]);
            t.Charges = Map<ChargeConfig>(j["charges"]);
            t.Vip = Map<VIPConfig>(j["vip"]);
            t.Tasks = Map<TaskTableConfig>(j["tasks"]);
            t.DailyLogin = Map<DailyLoginRewardsConfig>(j["dailyLogin"]);
            t.Mail = Map<NoticeConfig>(j["mail"]);
            t.Activities = Map<ActivityConfig>(j["activities"]);
            t.KillBooks = Map<KillBookConfig>(j["killBooks"]);
            t.Talents = Map<TalentConfig>(j["talents"]);
            t.LianXie = Map<LianXieSkillConfig>(j["lianXie"]);
            t.ShowCard = JsonMapper.ToObject<ShowCardConfig>(j["showCard"].ToJson());
            t.Tips = Strings(j["tips"]);
            t.RandomNames = Strings(j["randomNames"]);
            t.InitCards = Strings(j["initCards"]);
            t.Limits = Strings(j["limits"]);
            for (int i = 0; i < j["stages"].Count; i++) t.Stages.Add(t.MakeStage(j["stages"][i]));
            for (int i = 0; i < j["enemies"].Count; i++)
            {
                var e = j["enemies"][i];
                var se = JsonMapper.ToObject<StrongEnemyConfig>(e.ToJson());
                se.Hero = t.HeroByIdOrName(S(e, "hero"));
                se.SkillKill = se.Hero != null ? se.Hero.SkillKill : new SkillConfig();
                // Health and Attack (fields 6 and 8) add the level growth to what they hold, and the client adds it
                // again to what it receives: hold base minus growth, so that the base goes out and full health is grown.
                se.Health = I(e, "Health") - (se.Level - 1) * se.HealthNum;
                se.Attack = I(e, "Attack") - (se.Level - 1) * se.AttackNum;
                se.CurrHealth = MaxHealth(se);
                se.BirthTime = DateTime.UtcNow.Ticks;
                t.Enemies.Add(new EnimyCreateConfig { _id = se._id, Enemy = se, Teamer = new List<TeamerRole>() });
            }
            return t;
        }

        /// <summary>A boss's full health as the client shows it: what is sent plus the growth of its level.</summary>
        public static int MaxHealth(StrongEnemyConfig e) { return e.Health + (e.Level - 1) * e.HealthNum; }

        HeroConfig MakeHero(JsonData h)
        {
            string id = (string)h["id"];
            var hero = new HeroConfig
            {
                _id = id, Name = (string)h["name"], Sex = I(h, "sex"), Country = I(h, "country"), Character = I(h, "character"),
                Type = I(h, "type"), HeroType = (HeroType)I(h, "type"), Mode = 1, Level = 1, ATKS = D(h, "atks"),
                Critical = I(h, "crit"), CriticalAdd = 50, Dodge = I(h, "dodge"), DF = I(h, "df"), Defense = I(h, "df"),
                AideId = "head_" + id, CardId = id, ExpLvMax = 100, Worth = I(h, "worth"), SkillLevel = 1, BaseExp = 1.5f,
            };
            for (int q = 0; q < 5; q++)
                hero.lvData.Add(new HeroLevelData
                {
                    Quality = q + 1, MaxLv = 20 + 10 * q, Leadership = 5 + 2 * q,
                    ATK = I(h, "atk") * (10 + 3 * q) / 10, ATKDelta = I(h, "atkDelta"),
                    Hp_Max = I(h, "hp") * (10 + 3 * q) / 10, Hp_MaxDelta = I(h, "hpDelta"),
                });
            var sk = h["skill"];
            // The client looks skill texts up by hero name and kind (UITool.GetSkillKillDesc and the others).
            hero.SkillKill = MakeSkill(new SkillConfig(), id + "_k", (string)sk[0], 1, "对敌方造成伤害", hero.Name + "的必杀技");
            hero.SkillCaptain = MakeSkill(new SkillConfig(), id + "_c", (string)sk[1], 2, "队长技：提升全队属性", hero.Name + "的统帅计");
            hero.SkillVice = MakeSkill(new SkillConfig(), id + "_v", (string)sk[2], 3, "副将技：协助主将", hero.Name + "的特性技");
            return hero;
        }

        SkillConfig MakeSkill(SkillConfig s, string id, string name, int type, string desc, string key)
        {
            s._id = id; s.Name = name; s.Type = type; s.SkillType = type; s.Level = 1; s.SkillCD = 3; s.Desc = name + "：" + desc;
            for (int l = 0; l < 5; l++) s.LevelData.Add(new SkillData { Values = new List<int> { 100 + 20 * l, 10 + 2 * l, 1 } });
            s.AddDelt = new List<int> { 20, 2, 0 };
            SkillDesc[key] = s.Desc;
            return s;
        }

        ZhenConfig MakeStage(JsonData s)
        {
            int chapter = (int)s["chapter"], stage = (int)s["stage"], quality = I(s, "quality");
            // A stage is fought as three fights (GameManager: fights 1 to 3), one wave each, the stage's enemies in every
            // wave; the last wave's first enemy carries the drop.
            var waves = new List<HeroWaveConfig>();
            var enemies = s["enemies"];
            for (int w = 0; w < 3; w++)
            {
                var wave = new HeroWaveConfig { Heros = new Dictionary<string, HeroDropConfig>() };
                for (int i = 0; i < enemies.Count; i++)
                {
                    var hero = NewCard((string)enemies[i], quality, 1 + 2 * quality);
                    hero._id = "0" + hero._id; // a stage enemy's id starts with its size digit (GameSetup.SetBoss): 0, normal size
                    wave.Heros[(i + 1).ToString()] = new HeroDropConfig { Hero = hero, Drop = w == 2 && i == 0 && S(s, "drop") != string.Empty ? DropType.Card : DropType.None };
                }
                waves.Add(wave);
            }
            return new ZhenConfig
            {
                _id = (chapter * 100 + stage).ToString(), Chapter = chapter, Stage = stage, Name = (string)s["name"], Exp = (int)s["exp"], Coin = (int)s["coin"],
                Fatigue = (int)s["fatigue"], LevelLimit = (int)s["levelLimit"], QualityIndex = quality, NPCid = S(s, "npc"), Describest = (string)s["name"],
                Cyclest = s.Keys.Contains("cycle") ? (string)s["cycle"] : "0", LastNum = I(s, "lastNum", 10), AllNum = I(s, "lastNum", 10), // AllNum: the daily tries (DupItem shows LastNum/AllNum)
                LastTime = 120, // the fight's time limit in seconds (GameManager.StartTimeCount)
                Waves = waves, Drop = new DropConfig { _id = "drop" + chapter * 100 + stage, UniqueCardsStr = S(s, "drop"), FragmentDropStr = string.Empty },
            };
        }

        public HeroConfig HeroByIdOrName(string key)
        {
            return Heroes.FirstOrDefault(h => h._id == key || h.Name == key || h.CardId == key);
        }

        static int cardSeq;
        /// <summary>A card instance of a base hero: a copy with its own id.</summary>
        public HeroConfig NewCard(string heroKey, int quality = 0, int level = 1)
        {
            var b = HeroByIdOrName(heroKey);
            if (b == null) return null;
            var c = Serializer.DeepClone(b);
            c._id = b._id + "_" + (++cardSeq);
            c.CurrQualityIndex = Math.Max(0, Math.Min(quality, c.lvData.Count - 1));
            c.Level = Math.Max(1, level);
            return c;
        }

        public ZhenConfig Stage(int chapter, int stage) { return Stages.FirstOrDefault(z => z.Chapter == chapter && z.Stage == stage); }
    }

    /// <summary>One account: its user, its role and what the role type has no field for.</summary>
    public class Account
    {
        public User User;
        public Role Role;
        public bool IsNpc;
        public StageClearRecordConfig StageRecord = new StageClearRecordConfig();
        public List<string> Friends = new List<string>();
        public List<string> Invites = new List<string>();
        public List<NoticeConfig> Mail = new List<NoticeConfig>();
        public Dictionary<PermitType, int> Counters = new Dictionary<PermitType, int>();
        public int LoginDays = 1;
        public bool DailyClaimed;
        public ShopItemListConfig ShopItems;
        public Dictionary<string, long> ActivityTimes = new Dictionary<string, long>();
        public long ActivityTicks(string id) { long v; ActivityTimes.TryGetValue(id, out v); return v; }
        public void Count(PermitType t, int n = 1) { int v; Counters.TryGetValue(t, out v); Counters[t] = v + n; }
        public int Counter(PermitType t) { int v; Counters.TryGetValue(t, out v); return v; }
    }

    /// <summary>All accounts, roles and guilds, in memory only.</summary>
    public class State
    {
        public readonly Tables T;
        public readonly Dictionary<string, Account> ByName = new Dictionary<string, Account>();
        public readonly Dictionary<string, Account> ByRole = new Dictionary<string, Account>();
        public readonly Dictionary<string, Account> ByUser = new Dictionary<string, Account>();
        public readonly List<SociatyConfig> Guilds = new List<SociatyConfig>();
        public readonly Random Rand = new Random();
        int seq;

        public State(Tables t)
        {
            T = t;
            var players = t.Raw["players"];
            for (int i = 0; i < players.Count; i++)
            {
                var p = players[i];
                var a = Create("npc" + (i + 1));
                a.IsNpc = true;
                a.Role.Nick = (string)p["nick"];
                a.Role.RoleInfo.Level = (int)p["level"];
                if (p.Keys.Contains("vip")) { a.Role.RoleInfo.VIP = (int)p["vip"]; a.Role.RoleInfo.TotalCharge = t.Vip[a.Role.RoleInfo.VIP].TotalCharge; }
                a.Role.RoleInfo.TutorialStep = 7; // seeded players are past the tutorial, so their accounts log straight in
                foreach (var lc in a.Role.LimitDic.Values) lc.IsOpen = 2; // ... and have seen every feature open
                a.Role.RoleInfo.jjcScore = 1000 + 100 * (int)p["level"];
                for (int h = 0; h < p["heroes"].Count; h++) a.Role.Bag.Add(t.NewCard((string)p["heroes"][h], (int)p["quality"], (int)p["level"]));
                a.Role.RoleInfo.HeadCard = a.Role.Bag[0];
                SetZhen(a, null);
            }
            var guilds = t.Raw["guilds"];
            for (int i = 0; i < guilds.Count; i++)
            {
                var g = guilds[i];
                var owner = ByNick((string)g["owner"]);
                var sc = NewGuild(owner, (string)g["name"], (string)g["slogan"], (string)g["desc"], (string)g["ico"]);
                for (int m = 0; m < g["members"].Count; m++) JoinGuild(sc, ByNick((string)g["members"][m]), SociatyMemberJob.Members, true);
            }
            RankPvP();
        }

        public string NewId(string prefix) { return prefix + (++seq).ToString("D6"); }

        /// <summary>A new account with an unnamed role, as on a first login.</summary>
        public Account Create(string name)
        {
            var a = new Account();
            a.User = new User { _id = NewId("u"), name = name, pwd = string.Empty, deviceID = name, lastLogin = DateTime.UtcNow };
            var info = JsonMapper.ToObject<RoleInfo>(T.Raw["newRole"].ToJson());
            info.LvExp = T.Raw["roleLevelExp"].IsInt ? (int)T.Raw["roleLevelExp"] : 100;
            info.LastChapter = 0; info.LastStage = 0; info.ServerNum = 1;
            info.RecordFatigueTime = DateTime.UtcNow.Ticks; info.LastUpdateTime = DateTime.UtcNow.Ticks;
            info.GetDiamondCardFreeHour = 24; info.GetProbDiamondCardFreeHour = 48;
            info.MaxBuyFatigueNum = T.Vip[info.VIP].BuyFatigueCount; info.MaxBuyMoneyNum = T.Vip[info.VIP].BuyMoneyCount; // the day's buys the VIP level allows, as MainUIMediator reads them
            info.ApplySociatyList = new List<string>(); info.VipGitList = T.Vip.Select(v => true).ToList(); info.SociatyId = string.Empty; // VipGitList as VipView reads it: true while the tier's gift may still be bought
            a.Role = new Role
            {
                _id = NewId("r"), OwnerId = a.User._id, Nick = string.Empty, Bag = new List<HeroConfig>(), RoleInfo = info,
                Talents = T.Talents.Select(x => Serializer.DeepClone(x)).ToList(), Fragments = new List<FragmentConfig>(),
                DefaultZhen = new ZhenConfig { _id = "zhen", Waves = new List<HeroWaveConfig> { new HeroWaveConfig { Heros = new Dictionary<string, HeroDropConfig>() } } },
                CurrTasks = new Dictionary<int, List<TaskTableConfig>>(), jjcInfoList = new Dictionary<string, Dictionary<int, JjcSaveConfig>>(),
                NoticeTypeList = new List<int>(), LimitDic = new Dictionary<LimitIdEum, LimitConfig>(), AllRewardList = new Dictionary<string, int>(),
                KillBooks = new List<KillBookConfig>(),
            };
            foreach (var id in T.Limits)
            {
                var lc = new LimitConfig { _id = id, Discribe = "开放", IsOpen = 1 };
                a.Role.LimitDic[lc.GetLimitId()] = lc;
            }
            foreach (var m in T.Mail)
            {
                var n = Serializer.DeepClone(m);
                n._id = NewId("m"); n.ToId = a.Role._id; n.IsRead = false;
                a.Mail.Add(n);
            }
            RefreshTasks(a);
            ByName[name] = a; ByRole[a.Role._id] = a; ByUser[a.User._id] = a;
            RankPvP(); // a new role takes its arena rank at once (the arena shows RoleInfo.jjcRank from the login)
            return a;
        }

        public Account ByNick(string nick) { return ByRole.Values.FirstOrDefault(x => x.Role.Nick == nick); }

        /// <summary>Task progress from the role's counters: 0 running, 1 can be taken, 2 taken.</summary>
        public void RefreshTasks(Account a)
        {
            var old = a.Role.CurrTasks.Values.SelectMany(l => l).ToDictionary(x => x._id);
            a.Role.CurrTasks.Clear();
            foreach (var def in T.Tasks)
            {
                var task = Serializer.DeepClone(def);
                task.CurrentCount = Math.Min(task.TargetCount, def.PermitType == PermitType.Level ? a.Role.RoleInfo.Level : a.Counter(def.PermitType));
                TaskTableConfig prev;
                task.IsFinish = old.TryGetValue(def._id, out prev) && prev.IsFinish == 2 ? 2 : task.CurrentCount >= task.TargetCount ? 1 : 0;
                List<TaskTableConfig> list;
                if (!a.Role.CurrTasks.TryGetValue(task.Type, out list)) a.Role.CurrTasks[task.Type] = list = new List<TaskTableConfig>();
                list.Add(task);
            }
        }

        /// <summary>Sets the default team from "seat=cardId,..." (null: the first cards of the bag).</summary>
        public void SetZhen(Account a, string spec)
        {
            var heros = new Dictionary<string, HeroDropConfig>();
            if (spec == null)
                for (int i = 0; i < a.Role.Bag.Count && i < 5; i++) heros[(i + 1).ToString()] = new HeroDropConfig { Hero = a.Role.Bag[i] };
            else
                foreach (var part in spec.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = part.Split('=');
                    var card = kv.Length == 2 ? a.Role.Bag.FirstOrDefault(h => h._id == kv[1]) : null;
                    if (card != null) heros[kv[0]] = new HeroDropConfig { Hero = card };
                }
            a.Role.DefaultZhen = new ZhenConfig { _id = a.Role._id, Name = a.Role.Nick, Waves = new List<HeroWaveConfig> { new HeroWaveConfig { Heros = heros } } };
        }

        public void RankPvP()
        {
            int rank = 1;
            foreach (var a in ByRole.Values.OrderByDescending(x => x.Role.RoleInfo.jjcScore)) a.Role.RoleInfo.jjcRank = rank++;
        }

        public SociatyConfig NewGuild(Account owner, string name, string slogan, string desc, string ico)
        {
            var sc = new SociatyConfig
            {
                _id = NewId("g"), CreaterId = owner.Role._id, CreaterNick = owner.Role.Nick, Name = name, Slogan = slogan, Desc = desc, IcoInfo = ico,
                Level = 1, MaxMember = 30, CreateTime = DateTime.UtcNow.Ticks, Members = new List<SociatyMemberConfig>(),
            };
            Guilds.Add(sc);
            JoinGuild(sc, owner, SociatyMemberJob.Chairman, true);
            return sc;
        }

        public void JoinGuild(SociatyConfig sc, Account a, SociatyMemberJob job, bool pass)
        {
            sc.Members.RemoveAll(m => m._id == a.Role._id);
            sc.Members.Add(new SociatyMemberConfig
            {
                _id = a.Role._id, SociatyId = sc._id, Level = a.Role.RoleInfo.Level, JoinTime = DateTime.UtcNow.Ticks, PassVerify = pass,
                Job = job, Name = a.Role.Nick, LastLoginTime = DateTime.UtcNow.Ticks,
            });
            if (pass) { a.Role.RoleInfo.SociatyId = sc._id; a.Role.RoleInfo.ApplySociatyList.Clear(); }
            else if (!a.Role.RoleInfo.ApplySociatyList.Contains(sc._id)) a.Role.RoleInfo.ApplySociatyList.Add(sc._id);
        }

        public SociatyConfig GuildOf(Account a) { return Guilds.FirstOrDefault(g => g._id == a.Role.RoleInfo.SociatyId); }
    }
}
