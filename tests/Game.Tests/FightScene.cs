using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The Fight level as the game loads it: SceneControl.LoadFightLevel through the Load level to Fight, whose
/// objects the host makes (play/Levels.cs); the heroes and stages come from the game's data classes.
/// </summary>
public class FightScene
{
    public GameManager Game;
    public GameSetup Setup;
    public TeamMainManager Teams;
    public UiSkillManager Ui;
    public PlotManagerCom Plot;
    public FightResultManager Result;

    public static FightScene Build()
    {
        int chapter = DataSource.CurrentEnemyZhen != null ? DataSource.CurrentEnemyZhen.Chapter : 1;
        int stage = DataSource.CurrentEnemyZhen != null ? DataSource.CurrentEnemyZhen.Stage : 1;
        SceneControl.Instance.LoadFightLevel(chapter, stage);
        if (!GameHost.Until(() => Application.loadedLevelName == SceneControl.SCENE_FIGHT)) throw new Exception("the level load stopped at " + Application.loadedLevelName);
        var gm = GameObject.Find("_GameManager");
        var ui = GameObject.Find("UI Root (2D)").transform;
        return new FightScene
        {
            Game = gm.GetComponent<GameManager>(), Setup = gm.GetComponent<GameSetup>(), Teams = GameObject.Find("Teams").GetComponent<TeamMainManager>(),
            Ui = ui.Find("UiSkillManager").GetComponent<UiSkillManager>(), Plot = ui.Find("PlotManagerCom").GetComponent<PlotManagerCom>(),
            Result = ui.Find("FightResultManager").GetComponent<FightResultManager>(),
        };
    }

    /// <summary>Frames until the heroes are loaded and GameSetup has handed over to GameManager.StartGame.</summary>
    public FightScene Started()
    {
        if (!RunUntil(() => Game.FinishSetup, 10)) throw new Exception("the fight did not start: players " + Setup.LoadCountPlayers + "/" + Setup.ResCountPlayers + " enemies " + Setup.LoadCountEnemys + "/" + Setup.ResCountEnemys + " " + Application.loadedLevelName + " " + (Game == null));
        return this;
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
