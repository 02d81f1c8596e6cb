/*
 * Guild store panel whose button handler passes the clicked object's name to onClickBtn when a
 * listener is set.
 */
using UnityEngine;
public  class GuildStoreView : BaseView
{
	public GuildStoreView(GameObject go)
        :base(go)
	{
	}
    
    public StringDelegate onClickBtn;
    protected override void InitStatic()
    {
    }

    protected override void AddEvent()
    {
    }
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }
}
