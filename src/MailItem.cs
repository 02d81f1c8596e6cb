/*
 * Shows one mail row with its title, read state and date, and passes the delete button's object
 * name to onClickBtn. UpdateItemVO casts the new value to NoticeConfig before handing it to the
 * base, so that Update uses the current notice.
 */
using UnityEngine;

public class MailItem : BaseItem
{
    public StringDelegate onClickBtn;
    private GameObject deleteBtn;
    private UILabel detaillLabel;
    private UILabel stateLabel;
    private UILabel timeLabel;
    private UILabel senderLabel;
    private NoticeConfig vo;
    public MailItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        vo = itemVO as NoticeConfig;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        deleteBtn =mTrans.Find("Btn_Delete").gameObject;
        detaillLabel = mTrans.Find("Detail/Label").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        stateLabel = mTrans.Find("State/Label").GetComponent<UILabel>();
        senderLabel= mTrans.Find("Sender/Label").GetComponent<UILabel>();
     }

	protected override void AddEvent()
	{
        base.AddEvent();
        MouseClickEvent.Get(deleteBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
	}

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as NoticeConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        // If the VO is not a NoticeConfig, vo is null and the labels keep their previous text.
        if (vo != null)
        {
            detaillLabel.text = vo.Title;
			stateLabel.text = vo.IsRead ? "已读" : "未读";
            timeLabel.text = vo.ShowDay;
        }
    }

}
