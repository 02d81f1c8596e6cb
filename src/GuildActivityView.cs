/*
 * Guild activity tab. InitStatic and AddEvent set nothing up, and OnBtnClicked passes a
 * GameObject's name to onClickBtn.
 */
using UnityEngine;

/// <summary>
/// 公会活动界面
/// </summary>
public class GuildActivityView : BaseView
{
    public StringDelegate onClickBtn;

    public GuildActivityView(GameObject go)
        : base(go)
    {

    }


    protected override void InitStatic()
    {
    }

    protected override void AddEvent()
    {
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }  
}
