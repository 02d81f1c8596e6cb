/*
 * Notice panel whose InitStatic builds a MailDetailView on the same root, so that view's Find
 * paths are relative to this panel.
 */
using UnityEngine;

public class NoticeView : BasePanel
{
	

	
	public StringDelegate onClickBtn;
	
	public MailDetailView mailDetailView;
	
	public NoticeView(GameObject go):base(go)
	{
		
	}
	
	protected override void InitStatic()
	{
		
		mailDetailView = new MailDetailView(mGO);
		
	}
	
	public override void Show(bool isShow)
	{
		base.Show (isShow);
		if(isShow)
		{
		}
	}
	
}
