/*
 * Lists notices in a one-column ClipView filled from UIDataManager.NoticeConfigList, and passes
 * the close button's object name to onClickBtn. Each row's delete button goes to OnItemBtnClicked,
 * which only logs. Every Show call, opening or hiding, also sets main-scene news slot 2 from the
 * notices' read flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailView : BasePanel
{
	public StringDelegate onClickBtn;
    public VoidDelegate OnClickConfirmBtn;
	private GameObject CloseBtn;
	public ClipView clipView;
  
    public MailView(GameObject go) : base(go)
    {

    }
		
	protected override void InitStatic()
	{
        CloseBtn = mTrans.Find("Btn_Close").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
	}

    private BaseItem CreateItem(GameObject itemGO,object itemVO)
    {
      
        MailItem item = new MailItem(itemGO,itemVO);
        item.onClickBtn = OnItemBtnClicked;
        return item;
    }

    private void OnItemBtnClicked(string btnName)
    {
        switch (btnName)
         {
            case "Btn_Delete":
                Debug.Log("删除邮件!");
                break;
            default:
                break;
          }
    }

	protected override void AddEvent()
	{
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
	}

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.NoticeConfigList != null)
            {
				// When the list is null, the items the ClipView already holds are left as they
				// are.
				clipView.ResetAllItem(UIDataManager.Instance.NoticeConfigList);
            }
            
            clipView.Show(true);
            // Scrolls back to the top each time the panel opens.
            clipView.ScrollValue = 0f;
        }

        // 同步主菜单上的邮件NEW
        MainSceneManager.SetHasNews(2, !IsAllNoticeReaded());
    }

    /// <summary>
    /// Returns true for a null or empty list, so the news badge is cleared. A single notice with
    /// IsRead false makes it return false.
    /// </summary>
    private bool IsAllNoticeReaded()
    {
        List<NoticeConfig> noticeList = UIDataManager.Instance.NoticeConfigList;
        if (noticeList == null)
        {
            return true;
        }
        else
        {
            for (int i = 0, cnt = noticeList.Count; i < cnt; i++)
            {
                if (noticeList[i].IsRead == false)
                {
                    return false;
                }
            }
            return true;
        }
    }	
}
