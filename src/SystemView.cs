/*
 * Wraps the settings panel's GameObject: InitStatic finds the Btn_Close child and builds a
 * SystemSettingView over the Setting child, and AddEvent forwards close clicks as the clicked
 * object's name through onClickBtn, which does nothing while unset.
 */
using UnityEngine;

public class SystemView : BasePanel
{
    public StringDelegate onClickBtn;
    public SystemSettingView settingView;

    GameObject closeBtn;

    public SystemView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        GameObject obj = mTrans.Find("Setting").gameObject;
        settingView = new SystemSettingView(obj);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
}
