using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Sign-up view: the two sex buttons and the login button all report their GameObject name through
/// onClickBtn, so renaming those objects changes what the listener receives.
/// </summary>
public class RegisterNameView : BaseView
{
    public StringDelegate onClickBtn;
    private GameObject randomNameBtn;
    private GameObject loginBtn;
    public UIInput name;
	private List<string> nameList;
    
    public GameObject man;        //男人
    public GameObject female;     //女人
    
    public RegisterNameView(GameObject go) : base(go)
    {
        nameList = new List<string>();
    }

    protected override void InitStatic()
    {
        man = mTrans.Find("Sex/Man").gameObject;
        female = mTrans.Find("Sex/Female").gameObject;
        
        randomNameBtn = mTrans.Find("Btn/RandomName").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;

        name = mTrans.Find("Name/Input").GetComponent<UIInput>();
		// This validator runs on every character typed into the name input; it is set once here,
		// not per show.
		name.onValidate = Validate;
    }

	// Because UITextfield validation is global, we could not use individual callback for limited input. So we will just filter all space. If you want UIInput validation, you could hack UIInput.verify and the EventDelegate.onValidate check by a list of UIInput IDs.
	private char Validate(string text, int pos, char ch)
	{
		// Returning '\0' makes NGUI drop the character, so a space can never enter the role name.
		if (ch.Equals(' ')) return '\0';
		return ch;
	}

    protected override void AddEvent()
    {
        MouseClickEvent.Get(man).onClick = OnBtnClicked;
        MouseClickEvent.Get(female).onClick = OnBtnClicked;

        MouseClickEvent.Get(randomNameBtn).onClick = OnRandomNameBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnRandomNameBtnClicked(GameObject source) 
    {
		RandomRoleName();
    }

	private void RandomRoleName()
	{
		RandomName.GetName(name);
	}

    /// <summary>
    /// A fresh random name is filled in each time the view is shown, replacing whatever was typed
    /// before.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            RandomRoleName();
        }
    }
}
