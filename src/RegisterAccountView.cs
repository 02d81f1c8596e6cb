/*
 * Drives the account-registration form: three text inputs and Register and Login buttons. Clicks
 * on either button are forwarded as the button's GameObject name through onClickBtn whenever a
 * listener is set.
 */
using UnityEngine;
public class RegisterAccountView : BaseView
{
    public RegisterAccountView(GameObject go)
        : base(go)
    {
		
    }

    public StringDelegate onClickBtn;
    private GameObject registerBtn;
    private GameObject loginBtn;
    public UIInput account;
    public UIInput password;
    public UIInput passwordRepeat;

    protected override void InitStatic()
    {
        registerBtn = mTrans.Find("Btn/Register").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;
        account = mTrans.Find("Account/Input").GetComponent<UIInput>();
        password = mTrans.Find("Password/Input").GetComponent<UIInput>();
        passwordRepeat = mTrans.Find("PasswordRepeat/Input").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(registerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// With onClickBtn null, clicks do nothing. Listeners tell the buttons apart by their names,
    /// "Register" or "Login".
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
}
