using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The Fight level's objects, made as the scene holds them: scene objects are placeholders (their
/// missing children and components appear when looked up), and each object's scene-set fields are
/// wired the way the scene links them: to the one fight object of that type, or to a child named
/// after the field. The scene is built inactive and woken at once, like a loaded level.
/// </summary>
public class FightScene
{
    public GameManager Game;
    public GameSetup Setup;
    public TeamMainManager Teams;
    public UiSkillManager Ui;
    public PlotManagerCom Plot;
    public FightResultManager Result;
    readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
    readonly List<GameObject> roots = new List<GameObject>();
    string[] skip = new string[0];

    // Fields the game fills at run time (heroes, their data, the current targets) are not scene links.
    static readonly Type[] runtime = { typeof(HeroManager), typeof(RoleData), typeof(DataManager), typeof(TeamManager), typeof(RunDialogBox) };
    // Panels the scene keeps hidden until the fight shows them (Recover starts its countdown when shown).
    static readonly Type[] hidden = { typeof(Recover), typeof(FightResultNormalWin), typeof(FightResultLimitWin), typeof(FightResultBossWin), typeof(FightResultBossFail), typeof(ShengJI) };

    GameObject Root(string name)
    {
        var go = GameObject.Find(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    T One<T>(GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        shared[typeof(T)] = c;
        return c;
    }

    public static FightScene Build(int seats = 6)
    {
        var s = new FightScene();
        var gm = s.Root("_GameManager");
        s.Game = s.One<GameManager>(gm);
        s.One<RunDialogManager>(gm);
        // The skills sit on the game object itself (SkillBiSha looks its GameManager up there).
        var setup = gm;
        s.Setup = s.One<GameSetup>(setup);
        foreach (var t in new[] { typeof(SkillLeaderData), typeof(SkillFuJiangData), typeof(SkillBiSha), typeof(SkillLianXie), typeof(MyPoolManager), typeof(DropSystem) })
            s.shared[t] = setup.GetComponent(t);
        var teams = s.Root("Teams");
        s.Teams = s.One<TeamMainManager>(teams);
        var cam = s.Root("Main Camera");
        cam.tag = "MainCamera";
        s.One<Camera>(cam);
        s.One<MainCameraManager>(cam);
        var ui = s.Root("UI Root (2D)");
        s.Plot = s.One<PlotManagerCom>(ui.transform.Find("PlotManagerCom").gameObject);
        s.One<PlotManagerNormal>(ui.transform.Find("PlotManagerNormal").gameObject);
        s.One<PlotManagerBoss>(ui.transform.Find("PlotManagerBoss").gameObject);
        s.Result = s.One<FightResultManager>(ui.transform.Find("FightResultManager").gameObject);
        s.One<EffectImageManager>(ui.transform.Find("EffectImageManager").gameObject);
        s.Ui = s.One<UiSkillManager>(ui.transform.Find("UiSkillManager").gameObject);
        s.Ui.Seats = Enumerable.Range(1, seats).Select(i => s.Ui.transform.Find("Seat" + i).GetComponent<UISeat>()).ToArray();

        var names = new[] { "PlayerTeam", "EnemyTeam1", "EnemyTeam2", "EnemyTeam3" };
        var t4 = names.Select(n => teams.transform.Find(n).GetComponent<TeamManager>()).ToArray();
        s.Setup.PlayerTeam = s.Teams.PlayerTeamManager = t4[0];
        s.Setup.EnemyTeam1 = s.Teams.EnemyTeamManager1 = s.Teams.EnemyTeamsManagers[0] = t4[1];
        s.Setup.EnemyTeam2 = s.Teams.EnemyTeamManager2 = s.Teams.EnemyTeamsManagers[1] = t4[2];
        s.Setup.EnemyTeam3 = s.Teams.EnemyTeamManager3 = s.Teams.EnemyTeamsManagers[2] = t4[3];
        s.Game.Tomb = gm.transform.Find("Tomb");
        s.Game.IsTest = true;

        foreach (var c in s.shared.Values.ToList()) s.Wire(c, 0);
        // The critical-hit sign prefab links its sprite (a copy without it throws inside DataManager.Hurt
        // before CheckHp, and the hero brought to 0 by a critical hit never dies).
        s.Wire(((MyPoolManager)s.shared[typeof(MyPoolManager)]).PreCriLabel.GetComponent<CriticalLabelManager>(), 0);
        // The portraits stay hidden until GameSetup gives each to a hero.
        foreach (var seat in s.Ui.Seats) { s.Wire(seat, 0); seat.gameObject.SetActive(false); }
        // The win panel's six drop slots (DropCardsManager shows at most six).
        var drops = s.Result.FightResultNormalWin.DropCardsManager;
        for (int i = 1; i <= 6; i++) { var c = drops.transform.Find("Card" + i).GetComponent<DropCardItem>(); s.Wire(c, 0); drops.Cards.Add(c); }
        // Each team's talents sit on the team object itself (TalentSkillManager.Setup takes its TeamManager there).
        foreach (var team in t4) { team.TalentSkillManager = team.GetComponent<TalentSkillManager>(); s.Wire(team, 0); }
        foreach (var r in s.roots) r.SetActive(true);
        return s;
    }

    /// <summary>Frames until the heroes are loaded and GameSetup has handed over to GameManager.StartGame.</summary>
    public FightScene Started()
    {
        if (!RunUntil(() => Game.FinishSetup, 10)) throw new Exception("the fight did not start: players " + Setup.LoadCountPlayers + "/" + Setup.ResCountPlayers + " enemies " + Setup.LoadCountEnemys + "/" + Setup.ResCountEnemys + " " + Application.loadedLevelName + " " + (Game == null));
        return this;
    }

    /// <summary>
    /// A prefab's object linked the same way, for screens whose art sets their links: fields named in
    /// skip are the ones the game fills itself.
    /// </summary>
    public static void Link(Component c, params string[] skip) { new FightScene { skip = skip }.Wire(c, 0); }

    void Wire(Component c, int depth)
    {
        for (var type = c.GetType(); type != null && type.Assembly.GetName().Name == "Game"; type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                var t = f.FieldType;
                // Unity gives a serialized list an empty value.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null) { f.SetValue(c, Activator.CreateInstance(t)); continue; }
                if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                if (runtime.Any(r => r.IsAssignableFrom(t)) || skip.Contains(f.Name)) continue;
                Component one;
                if (shared.TryGetValue(t, out one)) { f.SetValue(c, one); continue; }
                if (t == typeof(GameObject)) { f.SetValue(c, c.transform.Find(f.Name).gameObject); continue; }
                if (t == typeof(Transform)) { f.SetValue(c, c.transform.Find(f.Name)); continue; }
                if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                var made = c.transform.Find(f.Name).GetComponent(t);
                f.SetValue(c, made);
                if (hidden.Contains(t)) made.gameObject.SetActive(false);
                if (depth < 2) Wire(made, depth + 1);
            }
    }

    /// <summary>Frames until the fight reports its end (or the time runs out).</summary>
    public bool RunUntil(Func<bool> done, float seconds = 240f)
    {
        return GameHost.Until(done, seconds);
    }

    // ---- heroes and stages from the game's data classes

    /// <summary>A hero card as the game's tables describe one: base attack and hit points at its quality tier.</summary>
    public static HeroConfig Hero(string name, int atk, int hp, int character = 0, double atks = 1.0)
    {
        var h = new HeroConfig { _id = "0" + name, Name = name, CardId = "card_" + name, Character = character, Level = 1, ATKS = atks, Type = 2, Mode = 1 };
        h.SkillKill.SkillCD = 16; // a kill skill with no cooldown would be cast again at once, over and over
        h.lvData.Add(new HeroLevelData { Quality = 1, ATK = atk, Hp_Max = hp });
        return h;
    }

    public static List<BattleConfig> Team(params HeroConfig[] heroes)
    {
        return heroes.Select((h, i) => new BattleConfig { seat = i + 1, hero = h }).ToList();
    }

    public static ZhenConfig Stage(int chapter, int stage, params HeroConfig[][] waves)
    {
        return new ZhenConfig
        {
            _id = (chapter * 100 + stage).ToString(), Chapter = chapter, Stage = stage, Name = "stage", LastTime = 120,
            Waves = waves.Select(w => new HeroWaveConfig { Heros = w.Select((h, i) => new { h, i }).ToDictionary(x => (x.i + 1).ToString(), x => new HeroDropConfig { Hero = x.h }) }).ToList(),
        };
    }
}
