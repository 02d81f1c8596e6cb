/*
 * A modal confirm dialog with one or two buttons on the centre panel. A Show overload fills the
 * title, content and button labels, stores the callback and disables UITool.camera3D. Any button
 * click hides the box, re-enables that camera and reports whether confirm was pressed.
 */
using UnityEngine;

public class MsgBox : BasePanel
{
	private static MsgBox instance;
	public static MsgBox Instance
	{
		get
		{
			if (instance == null) instance = new MsgBox(UITool.FindUIGameObject("MsgBox", UITool.PanelType.Center));
			// Rebuilds the wrapper when the panel's object has been destroyed, because Unity
			// compares a destroyed object equal to null.
			if (instance.cachedGO == null) instance = new MsgBox(UITool.FindUIGameObject("MsgBox", UITool.PanelType.Center));
			return instance;
		}
	}

	private BoolDelegate callBack;
	private GameObject cancelBtn;
	private GameObject confirmBtn;
	private UILabel cancel;
	private UILabel confirm;
	private UILabel content;
	private UILabel title;
	private Vector3 confirmPos;

	/// <summary>
	/// When false, the close button hides the box without calling back. Only the two-button Show
	/// sets it; the one-button Show keeps whatever value was last set.
	/// </summary>
	private bool closeNeedCallBack = true;

	private MsgBox(GameObject go) : base(go) { }

	protected override void InitStatic()
	{
		cancelBtn = mTrans.Find("Btn_Cancel").gameObject;
		confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
		// Saved once so each Show changes only x and keeps the original y and z.
		confirmPos = confirmBtn.transform.localPosition;
		cancel = mTrans.Find("Btn_Cancel/Label").GetComponent<UILabel>();
		confirm = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();
		content = mTrans.Find("Content").GetComponent<UILabel>();
		title = mTrans.Find("Title").GetComponent<UILabel>();
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(mTrans.Find("Btn_Close").gameObject).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
        Show(false);
		UITool.camera3D.SetActive(true);
		// Cancel still calls back with false; only close can be silenced.
		if (source.name == "Btn_Close" && !closeNeedCallBack)
			return;
		if (callBack != null) 
			callBack(source.name == "Btn_Confirm");
	}
	
	public void Show(BoolDelegate callBack, string title, string content, string yes, string no, bool _closeNeedCallBack = true)
	{
		Show (true);
		UITool.camera3D.SetActive (false);
		this.callBack = callBack;
		this.title.text = title;
		this.content.text = content;
		confirm.text = yes;
		cancel.text = no;
		// With two buttons, confirm moves left to x -120 and cancel is shown.
		confirmPos.x = -120;
		this.closeNeedCallBack = _closeNeedCallBack;
		NGUITools.SetActive(cancelBtn, true);
		confirmBtn.transform.localPosition = confirmPos;
	}

	public void Show(BoolDelegate callBack, string title, string content, string yes)
	{
		Show(true);
		UITool.camera3D.SetActive(false);
		this.callBack = callBack;
		this.title.text = title;
		this.content.text = content;
		confirm.text = yes;
		//只有一个按钮时要隐藏cancel并且confirm居中
		NGUITools.SetActive(cancelBtn, false);
		confirmPos.x = 0;
		confirmBtn.transform.localPosition = confirmPos;
	}
}
