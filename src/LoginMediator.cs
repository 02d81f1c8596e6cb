using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System;
using UnityEngine;
using System.Collections;

public class LoginMediator : BaseMediator
{
    public bool firstLogin;
    public const string MEDIATOR_NAME = "LoginMediator";
    public static new readonly LoginMediator Instance = new LoginMediator();

    public LoginMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Fourth;
        XmlManager.Instance.Regsiter("Res/Xml/ServerList.xml", "Server_id", AnalysisXmlNode);
    }

    private LoginView.Tab currTab;
    private string userName;
    public bool sex;
    private ServerVO _currServer;

    public ServerVO currServer
    {
        get
        {
            return _currServer;
        }
        set
        {
            _currServer = value;
            view.loginStartView.currServerName = _currServer.name;
            Global.ServerSource = _currServer.IP;
        }
    }

    private LoginView view;

    private Dictionary<string, object> serverConfig;
    private List<ServerVO> serverList;

    public override IList<string> ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add(NotifyDef.OPEN_LOGIN);
        return lst;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_LOGIN:
                currTab = notification.Body == null ? LoginView.Tab.LoginStart : (LoginView.Tab)notification.Body;
                if (view != null)
                {
                    view.currTab = currTab;
                }
				if (currTab == LoginView.Tab.LoginStart)
				{
					SceneControl.Instance.LoadStartLevel();   
				}
                OpenView();
                break;
        }
    }

    private bool _isLogining;

    private bool isLogining
    {
        get
        {
            return _isLogining;
        }
        set
        {
            if (_isLogining != value)
            {
                _isLogining = value;
                UITool.ShowLoading(_isLogining, true);
            }
        }
    }

    protected override void Init()
    {
        go = UnityEngine.Object.Instantiate(GameStart.Instance.loginPrefab) as GameObject;
        UITool.AddChild(go, UITool.PanelType.Center);
        baseView = view = new LoginView(go);
        view.currTab = currTab;
        XmlManager.Instance.GetVO("Res/Xml/ServerList.xml", "[...]", GetServerList);
        recordLast = false;

        base.Init();
    }
    private object AnalysisXmlNode(Dictionary<string, string> dicBody)
    {
        return new ServerVO(dicBody);
    }
    private string cacheServerKey;
    private void GetServerList(object data)
    {
        serverConfig = data as Dictionary<string, object>;
        serverList = new List<ServerVO>();
        foreach (object item in serverConfig.Values)
        {
            serverList.Add(item as ServerVO);
        }
        serverList.Sort(ServerVO.Sort);
        cacheServerKey = "Server_";
        firstLogin = !PlayerPrefs.HasKey(cacheServerKey);
        if (firstLogin)
        {
            currServer = serverList[0];
            view.serverListView.SetData(null, serverList);
        }
        else
        {
            string serverID = PlayerPrefs.GetString(cacheServerKey);
            currServer = serverConfig.ContainsKey(serverID) ? serverConfig[serverID] as ServerVO : serverList[0];
            view.serverListView.SetData(currServer, serverList);
        }
    }

    protected override void AddEvent()
    {
        view.accountLoginView.onClickBtn = OnAccountLoginBtnClicked;
        view.loginStartView.onClickBtn = OnLoginStartBtnClicked;
        view.serverListView.SetOnClickBtn(OnServerListBtnClicked);
        view.registerNameView.onClickBtn = OnRegisterNameBtnClicked;
    }

    private void OnLoginStartBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Server":
                view.ShowTab(LoginView.Tab.ServerList);
                break;
            case "GameEnter":
                isLogining = true;
                GameStart.Instance.StartCoroutine(CheckServer());
                break;
        }

    }

    private void OnServerListBtnClicked(System.Object info)
    {
        ServerVO serverVO = info as ServerVO;
        currServer = serverVO;
        view.ShowTab(LoginView.Tab.LoginStart);
    }

    private void OnAccountLoginBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Login":
                if (string.IsNullOrEmpty(view.accountLoginView.account.value))
                {
                    UITool.ShowFloatMsg("请输入账号");
                    return;
                }
                UserLogin(view.accountLoginView.account.value);
                break;
            case "Register":
                break;
        }
    }

    private void OnRegisterNameBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Login":
                if (string.IsNullOrEmpty(view.registerNameView.name.value))
                {
                    UITool.ShowFloatMsg("请输入名称");
                    return;
                }
                if (view.registerNameView.name.value.Length > 4)
                {
                    UITool.ShowFloatMsg("名字长度不能超过4");
                    return;
                }
                isLogining = true;
                Cmds1.MakeNick(view.registerNameView.name.value, sex ? "0" : "1", (nick) =>
                {
                    UIDataManager.Instance.role.Nick = nick;
                    UIDataManager.Instance.role.Sex = sex;
                    isLogining = false;
                    GameEnter();
                }, error =>
                {
                    isLogining = false;
                });
                break;
            case "RandomName":
                break;
            case "Man":
                sex = false;
                UnityEngine.Debug.LogError("选择男的");
                break;
            case "Female":
                sex = true;
                UnityEngine.Debug.LogError("选择女的");
                break;
        }
    }

    private IEnumerator CheckServer()
    {
        Log.Fenmetro("serverlist:" + Global.ServerSource);
        WWW www = new WWW(Global.ServerSource + "/api/user/IsGameStart");
        yield return www;
        isLogining = false;
        if (www.error != null)
        {
            UITool.ShowFloatMsg("请求失败");
        }
        else
        {
            string resp = www.text.Replace("\"", string.Empty);
            Log.Fenmetro("CheckServer:" + resp);
            string[] arr = resp.Split(',');
            bool state = bool.Parse(arr[0]);
            if (state)
            {
#if UNITY_ANDROID && SDK
                if (GameStart.Instance.quasaliaLogin)
                {
                    GameStart.Instance.ShowQUASALIALogin();
                }
                else
                {
#endif
                    view.ShowTab(LoginView.Tab.AccountLogin);
#if UNITY_ANDROID && SDK
                }
#endif
            }
            else
            {
                UITool.ShowFloatMsg(arr[1]);

            }
        }
    }

    public void UserLogin(string userName)
    {
        this.userName = userName;
        if (isLogining)
        {
            return;
        }
        if (UIDataManager.Instance.user == null)
        {
            isLogining = true;
            Cmds1.LoginByDevice(userName, (user) =>
            {
                LoginSuccess(user);
            }, error =>
            {
                UITool.ShowMsgBox(error);
                isLogining = false;
            });
        }
        else
        {
            CheckRoleInfo();
        }
    }

    private void LoginSuccess(User user)
    {
        isLogining = false;
        UIDataManager.Instance.user = user;
        CheckRoleInfo();
    }

    private void CheckRoleInfo()
    {
        if (isLogining)
        {
            return;
        }
        if (UIDataManager.Instance.role == null)
        {
            isLogining = true;
            Cmds1.GetRoleInfo(UIDataManager.Instance.user._id, role =>
            {
                GetRoleInfoSuccess(role);
            }, error =>
            {
                isLogining = false;
            });
        }
        else
        {
            GetRoleInfoSuccess(UIDataManager.Instance.role);
        }
    }

    private void GetRoleInfoSuccess(Role role)
    {
        isLogining = false;
        PlayerPrefs.SetString(cacheServerKey, currServer.id);
        PlayerPrefs.SetString("Account", userName);
        UIDataManager.Instance.role = role;
        Log.Fenmetro(string.Format("GetRoleInfo: Role id= {0}, Name={1} TutorialStep={2}", role._id, role.Nick, role.RoleInfo.TutorialStep));

        if (UIDataManager.Instance.localGuideStep > 6)
        {
            DataSource.newguide = false;
        }
        TDGAAccount account = TDGAAccount.SetAccount(role._id);
        account.SetAccountType(AccountType.ANONYMOUS);
        account.SetLevel(role.RoleInfo.Level);
        account.SetGameServer(currServer.name);
        UIDataManager.Instance.account = account;

#if UNITY_ANDROID && SDK
        if (GameStart.Instance.quasaliaLogin)
        {          
            Debug.Log("devuser:quasaliaLogin");
            using (AndroidJavaClass jc = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
            {
                string roleInfo = string.Format("{0},{1},{2},{3},{4}", role._id, role.Nick, role.RoleInfo.Level, 0, @"内测1服(重征三国)");
                jc.CallStatic("LoginDataForSdk", roleInfo);
            }
        }
#endif

        if (role.Nick == "未命名")
        {          
            view.ShowTab(LoginView.Tab.RegisterName);
            UIDataManager.Instance.newUser = true;
        }
        else
        {
            GameEnter();
        }
    }

    private void GameEnter()
    {
        int TutorialStep = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        Debug.Log("当前的新手步骤为" + TutorialStep);
        DataSource.newguide = TutorialStep > 6 ? false : true;
        if (TutorialStep <= 0)
        {
            GameManager.GAMEMODE = GameManager.GameMODE.SHOWGAME;
            SceneControl.Instance.LoadFightLevel(18, 8, null);
        }
        else if (TutorialStep < 3)
        {
            view.ShowTab(LoginView.Tab.Select);
        }
        else
        {
			SceneControl.Instance.GameStartEnter();
        }
    }
}
