using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginScreenShowsServerFromServerList()
    {
        GameHost.Boot();
        Assert.Contains("本地服", GameHost.Screen());
    }

    // A new account: nick, the opening fight (SHOWGAME) with its skill lesson (the seat whose skill is ready is the
    // one a tap reaches), its talk with 左慈 (DialogBox, saving step 1), then the first card's choice, which loads
    // the tables and opens the main scene (step 3: the guide points at the store) with the role's data.
    [Fact]
    public void NewAccountPlaysOpeningFightTalkAndFirstCardToMainScene()
    {
        GameHost.Login("login-chain", "启程");
        Assert.True(GameHost.Until(() => Application.loadedLevelName == SceneControl.SCENE_FIGHT, 20f));
        Assert.True(GameHost.Until(() =>
        {
            var ready = GameObject.Find("UI Root (2D)").GetComponentsInChildren<UISeat>().FirstOrDefault(s => s.BoxCollider.enabled);
            if (ready != null) ready.SendMessage("OnClick");
            return GameHost.Find("DialogBox(Clone)/Dialog") != null;
        }, 240f), GameHost.Screen());
        Assert.Contains("npcname \"左慈\"", GameHost.Screen());
        Assert.True(GameHost.Until(() =>
        {
            var dialog = GameHost.Find("DialogBox(Clone)/Dialog");
            if (dialog != null) dialog.SendMessage("OnClick");
            return GameHost.Find("Select/Item/Item0") != null;
        }, 60f));
        Assert.Equal(1, UIDataManager.Instance.role.RoleInfo.TutorialStep);
        GameHost.Click("Select/Item/Item0");
        GameHost.Click("Select/Detial/Enter");
        Assert.True(GameHost.Until(() => GameHost.Find("MainUI/Data/Gold") != null && GameHost.Find("Map/Store") != null, 20f), GameHost.Screen());
        var role = UIDataManager.Instance.role;
        Assert.Single(role.Bag);
        Assert.Equal(3, role.RoleInfo.TutorialStep);
        Assert.True(GameObject.Find("Map").transform.Find("Store/Guide").gameObject.activeSelf);
        Assert.Contains("Nick \"启程\"", GameHost.Screen());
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
