/*
 * Find-by-name tab of the friend panel. It binds its confirm button and name input, and on a
 * confirm click it passes the button's GameObject name to onClickBtn.
 */
using UnityEngine;

/// <summary>
/// 添加好友界面
/// </summary>
public class FriendFindView : BaseView
{
    public StringDelegate onClickBtn;


    GameObject comfirmBtn;
    /// <summary>
    /// FriendMediator reads this input's value and sends it as the nickname to invite.
    /// </summary>
    public UIInput InputName;

    public FriendFindView(GameObject go)
        : base(go)
    {

    }


    protected override void InitStatic()
    {
        comfirmBtn = mTrans.Find("Btn_Comfirm").gameObject;
        InputName = mTrans.Find("InputName").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(comfirmBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
}
