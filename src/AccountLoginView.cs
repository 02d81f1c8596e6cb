/*
 * Drives the account-login panel. It finds two buttons, a remember toggle and two text inputs
 * under the panel's transform, and forwards each button click as that button's GameObject name
 * through onClickBtn. Each time the panel is shown, the inputs are refilled from saved PlayerPrefs
 * or cleared.
 */
using UnityEngine;
public class AccountLoginView : BaseView
{
    public AccountLoginView(GameObject go)
        : base(go)
    {
    }

    public StringDelegate onClickBtn;
    private GameObject registerBtn;
    private GameObject loginBtn;
    public UIInput account;
    public UIInput password;
    public UIToggle rememberMe;

    protected override void InitStatic()
    {
        registerBtn = mTrans.Find("Btn/Register").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;
        rememberMe = mTrans.Find("Btn/RememberMe").GetComponent<UIToggle>();
        account = mTrans.Find("Account/Input").GetComponent<UIInput>();
        password = mTrans.Find("Password/Input").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(registerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            // Listeners switch on the object name, so they receive the literal names "Register" or
            // "Login".
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Only the Account key is tested; when it exists, the saved Password is read as well.
            if (PlayerPrefs.HasKey("Account"))
            {
                account.value = PlayerPrefs.GetString("Account");
                password.value = PlayerPrefs.GetString("Password");
            }
            else
            {
                account.value = string.Empty;
                password.value = string.Empty;
            }
        }
    }
}
