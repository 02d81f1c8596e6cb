/*
 * Hosts the six login sub-panels and shows one at a time. InitStatic builds each sub-view from its
 * child under Tab and finds an optional Logo. ShowTab hides every sub-view, shows the one for the
 * requested tab and stores it in currTab. Show reapplies currTab each time the panel appears, so a
 * tab set while the panel is hidden takes effect on the next show.
 */
using UnityEngine;

public class LoginView : BasePanel
{
    public AccountLoginView accountLoginView;
    public RegisterAccountView registerAccountView;
    public LoginStartView loginStartView;
    public ServerListView serverListView;
    public RegisterNameView registerNameView;
    public LoginSelectView loginselectView;
    public LoginView(GameObject go) : base(go)
    {
    }

    public enum Tab
    {
        AccountLogin,
        RegisterAccount,
        LoginStart,
        ServerList,
        RegisterName,
        Select
    }

    public LoginView.Tab currTab
    {
        get;
        set;
    }

    private GameObject logo;

    protected override void InitStatic()
    {
        loginselectView = new LoginSelectView(mTrans.Find("Tab/Select").gameObject);
        accountLoginView = new AccountLoginView(mTrans.Find("Tab/AccountLogin").gameObject);
        registerAccountView = new RegisterAccountView(mTrans.Find("Tab/RegisterAccount").gameObject);
        loginStartView = new LoginStartView(mTrans.Find("Tab/LoginStart").gameObject);
        serverListView = new ServerListView(mTrans.Find("Tab/ServerList").gameObject);
        registerNameView = new RegisterNameView(mTrans.Find("Tab/RegisterName").gameObject);
        // The Logo child may be absent; logo then stays null and ShowTab leaves it alone.
        Transform logoTrans = mTrans.Find("Logo");
        if (logoTrans != null)
        {
            logo = logoTrans.gameObject;
        }
    }

    protected override void AddEvent()
    {
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(LoginView.Tab tab)
    {
        // Stored first so that a later Show(true) reopens this tab.
        currTab = tab;
        // Every sub-view is hidden before the switch, so only the requested one is left visible.
        accountLoginView.Show(false);
        registerNameView.Show(false);
        registerAccountView.Show(false);
        loginStartView.Show(false);
        serverListView.Show(false);
        loginselectView.Show(false);
        switch (tab)
        {
            case Tab.AccountLogin:
                accountLoginView.Show(true);
                break;
            case Tab.RegisterAccount:
                registerAccountView.Show(true);
                break;
            case Tab.LoginStart:
                loginStartView.Show(true);
                break;
            case Tab.ServerList:
                serverListView.Show(true);
                break;
            case Tab.RegisterName:
                registerNameView.Show(true);
                break;
            case Tab.Select:
                loginselectView.Show(true);
                break;
        }
        if (logo != null)
        {
            // The logo is hidden for ServerList and Select and shown for the other four tabs.
            NGUITools.SetActiveSelf(logo, (tab == Tab.ServerList) || tab == Tab.Select ? false : true);
        }
    }
}
