/*
 * A lazily created centre-panel dialog that shows a share-platform icon and closes when any of its
 * three clickable parts is clicked. Show(Type) picks the icon sprite for the platform and opens
 * the panel. A click hides the panel and, if a callback is set, reports whether the clicked object
 * is named "Btn_Confirm".
 */
using System;
using UnityEngine;

public class ShareLoginBox : BasePanel
{
    private static ShareLoginBox instance;
    public static ShareLoginBox Instance
    {
        get
        {
            // Built once from the scene object named "ShareLoginBox" under the centre panel, then
            // reused.
            if (instance == null) instance = new ShareLoginBox(UITool.FindUIGameObject("ShareLoginBox", UITool.PanelType.Center));
            return instance;
        }
    }

    public enum Type
    {
        WeiBo,      //0
        RenRen,     //1
        WeiXin,     //2
        QQZone,     //3
        QQWeiBo,    //4
    }

    private StringDelegate onClickBtn;
    private BoolDelegate callback;
    private GameObject lockLoginBtn;
    private GameObject closeBtn;
    private UISprite icon;
    private ShareLoginBox(GameObject go) : base(go) { }
    
    protected override void InitStatic()
    {
        // Finds children by path under mTrans. AddEvent uses these fields, so they must be found
        // before it runs.
        lockLoginBtn = mTrans.Find("LockLoginBtn").gameObject;
        icon = mTrans.Find("Icon").GetComponent<UISprite>();
        closeBtn = mTrans.Find("CloseBtn").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(lockLoginBtn).onClick = OnClickLockLoginBtn;
        // LockLoginBtn, CloseBtn and the background Mask all share one handler.
        MouseClickEvent.Get(closeBtn).onClick = OnClickLockLoginBtn;
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnClickLockLoginBtn;
    }

    void OnClickLockLoginBtn(GameObject source)
    {
        this.Show(false);
        // The panel is hidden before the callback runs; the callback gets true only for an object
        // named "Btn_Confirm".
        if (callback != null)
            callback(source.name == "Btn_Confirm");
    }

    public void Show(Type type)
    {

        // A value outside the five cases leaves the previous sprite in place.
        switch (type)
        {
            case Type.RenRen:
                icon.spriteName = "renren";
                break;
            case Type.WeiBo:
                icon.spriteName = "sina";
                break;
            case Type.WeiXin:
                icon.spriteName = "wechat";
                break;
            case Type.QQZone:
                icon.spriteName = "qqzone";
                break;
            case Type.QQWeiBo:
                icon.spriteName = "QQweibo";
                break;
        }
		Show (true);
    }
}
