// The levels, which are the host's: the engine stand-in has no scenes, so when the game loads MainScene or Fight
// this makes the objects that the code looks up there, as the scene holds them. Scene objects are placeholders
// whose links the engine stand-in's rule makes (stubs/UnityEngine/Links.cs, with play/Art.cs); what a scene sets
// between its objects, and its arrays, are set here. Each level is built inactive and woken at once, like a loaded
// one. Scene-set values keep what the scene holds: GameManager.IsTest stays false.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Levels : MonoBehaviour
{
    // The main scene's buildings, in the order of MainSceneManager.OnClickBtn's cases (0 to 10).
    public static readonly string[] Buildings = { "Battle", "Store", "Mail", "Arena", "Shop", "Talent", "Tower", "Guild", "Building8", "Building9", "TimeLimit" };

    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == SceneControl.SCENE_MAIN) MainScene();
        else if (Application.loadedLevelName == SceneControl.SCENE_FIGHT) Fight();
    }

    static GameObject Root(string name, List<GameObject> roots)
    {
        var go = GameObject.Find(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>MainSceneManager on its map: a building a case, each with its red dot and its guide arrows.</summary>
    public static void MainScene()
    {
        var roots = new List<GameObject>();
        var map = Root("Map", roots);
        map.AddComponent<MainSceneScript>();
        var manager = Root("MainSceneManager", roots).AddComponent<MainSceneManager>();
        manager.Map = map;
        manager.MainSenceCamera = Root("MainSenceCamera", roots);
        manager.MainSenceCamera.AddComponent<Camera>();
        manager.Sprites = Buildings.Select(b => map.transform.Find(b + "/RedDot").gameObject.AddComponent<UISprite>()).ToArray();
        // The guide's arrows over the battle and the store, and the arrows over the features a level opens
        // (arena, tower, timed dungeons, talent, guild), hidden until the game shows them.
        manager.GuideList = new[] { "Battle", "Store" }.Select(b => Hidden(map.transform.Find(b + "/Guide"))).ToArray();
        manager.GuidelistLabels = new[] { manager.GuideList[0].transform.Find("Label").gameObject.AddComponent<UILabel>() };
        manager.newGuideList = new[] { "Arena", "Tower", "TimeLimit", "Talent", "Guild" }.Select(b => Hidden(map.transform.Find(b + "/New"))).ToArray();
        foreach (var r in roots) r.SetActive(true);
    }

    static GameObject Hidden(Transform t) { t.gameObject.SetActive(false); return t.gameObject; }

    /// <summary>The fight's managers, its four teams, its camera and its UI with the hero portraits.</summary>
    public static void Fight()
    {
        var roots = new List<GameObject>();
        var gm = Root("_GameManager", roots);
        gm.AddComponent<GameManager>();
        gm.AddComponent<RunDialogManager>();
        var setup = gm.AddComponent<GameSetup>();
        // The skills sit on the game object itself (SkillBiSha looks its GameManager up there).
        foreach (var t in new[] { typeof(SkillLeaderData), typeof(SkillFuJiangData), typeof(SkillBiSha), typeof(SkillLianXie), typeof(MyPoolManager), typeof(DropSystem) })
            gm.AddComponent(t);
        var teams = Root("Teams", roots);
        var main = teams.AddComponent<TeamMainManager>();
        var cam = Root("Main Camera", roots);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<MainCameraManager>();
        var ui = Root("UI Root (2D)", roots);
        foreach (var t in new[] { typeof(PlotManagerCom), typeof(PlotManagerNormal), typeof(PlotManagerBoss), typeof(FightResultManager), typeof(EffectImageManager) })
            ui.transform.Find(t.Name).gameObject.AddComponent(t);
        var skills = ui.transform.Find("UiSkillManager").gameObject.AddComponent<UiSkillManager>();

        // The player's team and the three enemy waves, each linked by the scene under two names.
        var t4 = new[] { "PlayerTeam", "EnemyTeam1", "EnemyTeam2", "EnemyTeam3" }.Select(n => teams.transform.Find(n).gameObject.AddComponent<TeamManager>()).ToArray();
        setup.PlayerTeam = main.PlayerTeamManager = t4[0];
        setup.EnemyTeam1 = main.EnemyTeamManager1 = main.EnemyTeamsManagers[0] = t4[1];
        setup.EnemyTeam2 = main.EnemyTeamManager2 = main.EnemyTeamsManagers[1] = t4[2];
        setup.EnemyTeam3 = main.EnemyTeamManager3 = main.EnemyTeamsManagers[2] = t4[3];
        // Six hero portraits, hidden until GameSetup gives each to a hero; linked now, as the scene holds them.
        skills.Seats = Enumerable.Range(1, 6).Select(i => skills.transform.Find("Seat" + i).gameObject.AddComponent<UISeat>()).ToArray();
        foreach (var seat in skills.Seats) { seat.gameObject.GetComponent<UISeat>(); seat.gameObject.SetActive(false); }
        foreach (var r in roots) r.SetActive(true);
    }
}
