using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginScreenShowsServerFromServerList()
    {
        GameHost.Boot();
        Assert.Contains("本地服", GameHost.Screen());
    }

    // New account → nick → the show fight (its scene is not in the repo: the game's own box) → the main UI;
    // once the tutorial step is 1 (what the show fight's dialog saves) the next login asks for the first
    // card, whose choice loads the tables and opens the main UI with the role's data.
    [Fact]
    public void NewAccountTakesNickFirstCardAndReachesMainUI()
    {
        GameHost.Login("login-chain", "启程");
        Assert.True(GameHost.Until(() => GameHost.Screen().Contains("敌人都回家吃饭了")));
        GameHost.Click("MsgBox/Btn_Confirm");
        Assert.True(GameHost.Until(() => GameHost.Find("MainMenu") != null));
        Assert.Contains("Nick \"启程\"", GameHost.Screen());

        int step = 0;
        Cmds1.SetTutorialStep(1, s => step = s);
        Assert.True(GameHost.Until(() => step == 1));
        GameHost.Relogin("login-chain");
        Assert.True(GameHost.Until(() => GameHost.Find("Select/Item/Item0") != null));
        GameHost.Click("Select/Item/Item0");
        GameHost.Click("Select/Detial/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null, 20f));
        var role = UIDataManager.Instance.role;
        Assert.Single(role.Bag);
        Assert.Equal(3, role.RoleInfo.TutorialStep);
        Assert.Contains("Nick \"启程\"", GameHost.Screen());
        Assert.Contains("Level \"Lv" + role.RoleInfo.Level + "\"", GameHost.Screen());
        Assert.Equal(role.RoleInfo.Diamond.ToString(), GameHost.Find("MainUI/Data/Gold/Label").GetComponent<UILabel>().text);
    }

    // The game's own refusals: an empty account, an empty nick and one longer than 4.
    [Fact]
    public void EmptyAccountAndBadNicksAreRefused()
    {
        GameHost.Boot();
        GameHost.Click("GameEnter");
        Assert.True(GameHost.Until(() => GameHost.Find("Account/Input") != null));
        GameHost.Type("Account/Input", "");
        GameHost.Click("AccountLogin/Btn/Login");
        Assert.Contains("请输入账号", GameHost.Screen());

        GameHost.Type("Account/Input", "login-refusals");
        GameHost.Click("AccountLogin/Btn/Login");
        Assert.True(GameHost.Until(() => GameHost.Find("RegisterName/Btn/Login") != null));
        GameHost.Type("Name/Input", "");
        GameHost.Click("RegisterName/Btn/Login");
        Assert.Contains("请输入名称", GameHost.Screen());
        GameHost.Type("Name/Input", "诸葛孔明先生");
        GameHost.Click("RegisterName/Btn/Login");
        Assert.Contains("名字长度不能超过4", GameHost.Screen());
        Assert.Equal("未命名", UIDataManager.Instance.role.Nick);
    }
}
