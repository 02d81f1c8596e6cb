/*
 * Drives the start tab. Clicks on the Server and GameEnter buttons are reported by object name
 * through onClickBtn. The write-only currServerName puts a server name into the label on the
 * Server button.
 */
using UnityEngine;
public class LoginStartView : BaseView
{
    public LoginStartView(GameObject go)
        : base(go)
    {
    }
    public string currServerName
    {
        set
        {
            serverName.text = value;
        }
    }
    public StringDelegate onClickBtn;
    private GameObject serverBtn;
    private GameObject gameEnterBtn;

    private UILabel serverName;

    protected override void InitStatic()
    {
        serverBtn = mTrans.Find("Btn/Server").gameObject;
        gameEnterBtn = mTrans.Find("Btn/GameEnter").gameObject;
        serverName = mTrans.Find("Btn/Server/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(serverBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(gameEnterBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // Listeners switch on "Server" or "GameEnter"; with no listener set, clicks are
            // ignored.
            onClickBtn(source.name);
        }
    }
}
