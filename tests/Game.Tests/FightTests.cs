using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FightTests
{
    readonly ITestOutputHelper output;
    public FightTests(ITestOutputHelper o) { output = o; }

    [Fact]
    public void Explore()
    {
        GameHost.Login("fight1", "斗者一");
        GameHost.Until(() => Application.loadedLevelName == "Load");
        GameHost.Run(2);
        GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
        var strong = FightScene.Hero("P1", 500, 5000);
        DataSource.CurrentPlyaerTeam = FightScene.Team(strong);
        DataSource.CurrentEnemyZhen = FightScene.Stage(1, 1, new[] { FightScene.Hero("E1", 10, 300) }, new[] { FightScene.Hero("E2", 10, 300) }, new[] { FightScene.Hero("E3", 10, 300) });
        Application.RegisterLogCallback((c, st, t) => { if (t == LogType.Exception) output.WriteLine(c + "\n" + st); });
        var s = FightScene.Build();
        bool done = s.RunUntil(() => s.Game.GameWin || s.Game.GameOver, 120);
        output.WriteLine($"done={done} win={s.Game.GameWin} over={s.Game.GameOver} state={s.Game.NormalGameState} fight={s.Game.FightNum} t={Time.time}");
        foreach (var h in HeroManager.PlayerHeros.Concat(HeroManager.Enemy1Heros).Concat(HeroManager.Enemy2Heros).Concat(HeroManager.Enemy3Heros))
            output.WriteLine($"{h.RoleData.Name} hp={h.RoleData.Hp} state={h.State} x={h.Transform.position.x}");
    }
}
