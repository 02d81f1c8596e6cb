/*
 * Fills one challenge-record row with a message naming the opponent, a time and the result, plus
 * either the Win marker or the again button. ShowGO holds Win at index 0 and the again button at
 * index 1, and the result picks which one is shown. The JjcSaveConfig overload keeps its record so
 * the again button can hand it back to ChallengeView.recordView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 挑战记录里面Item的View
/// </summary>
public class RecorItemView:BaseView
{
	private Role _role;
	private JjcSaveConfig _jjcSaveConfig;

	public UIButton AgainBtn;

	public UILabel MUiLabel;

	public List<GameObject> ShowGO;

	/// <summary>
	/// 挑战
	/// </summary>
	/// <param name="go"></param>
	public RecorItemView(GameObject go) :base(go)
	{
		
	}
	protected override void InitStatic()
	{
		// The row is activated here, with the again button hidden until a record sets the result.
		cachedGO.SetActive(true);
		ShowGO = new List<GameObject>();
		ShowGO.Add(mTrans.Find("Win").gameObject);
		ShowGO.Add(mTrans.Find("Button_Again").gameObject);
		AgainBtn =mTrans.Find("Button_Again").GetComponent<UIButton>();
        mTrans.Find("Button_Again").gameObject.SetActive(false);
		MUiLabel =mTrans.Find("Label_Tip0").GetComponent<UILabel>();
	}

	protected override void AddEvent()
	{
		EventDelegate.Add(AgainBtn.onClick, AgainBtnCallback);
	}

	void AgainBtnCallback()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		// The stored record is forwarded only if the shared record view exists; if no
		// JjcSaveConfig was ever set, null is passed.
		if (ChallengeView.recordView != null)
		{
			ChallengeView.recordView.AgainBtnDelegate(_jjcSaveConfig);
		}
	}

	/// <summary>
	/// 设置记录项的数据
	/// </summary>
	public void SetRecordInfo(Role role, string dateTime, bool state)
	{
		string _state = state == true ? "你胜利了!" : "你失败了!";
		// A win gives stateCount 1, which shows ShowGO[0] (Win) and hides ShowGO[1] (the again
		// button); a loss gives 0 and the reverse.
		int stateCount = state == false ? 0 : 1;
		MUiLabel.text = role.Nick + " 在 " + dateTime + " 与你决斗, " + _state;
		Debug.Log("ShowGO[mInt]11..." + ShowGO[stateCount]);
		NGUITools.SetActive(ShowGO[1 - stateCount], true);
		NGUITools.SetActive(ShowGO[stateCount], false);
	}
	/// <summary>
	/// 设置记录项的数据
	/// </summary>
	public void SetRecordInfo(Role role)
	{
		_role = role;
		int state = UnityEngine.Random.Range(0, 1);
		bool _state = state == 1;
		// Hands the nick to the private overload with a fixed time string.
		SetRecordInfo(role.Nick, "12:00", _state);
	}
	/// <summary>
	/// 设置记录项的数据
	/// </summary>
	public void SetRecordInfo(JjcSaveConfig jjcSaveConfig)
	{
		_jjcSaveConfig = jjcSaveConfig;
		// Only a winNum of exactly 1 counts as a win, and the time shown is the current local time
		// rather than one stored in the record.
		bool state = jjcSaveConfig.winNum == 1;
		SetRecordInfo(jjcSaveConfig.Nick, DateTime.Now.ToShortTimeString(), state);
	}
    /// <summary>
    /// 设置记录项的数据
    /// </summary>
    private void SetRecordInfo(string roleName, string dateTime, bool state)
    {
        string _state = state == true ? "你胜利了!" : "你失败了!";
        int stateCount = state == false ? 0 : 1;
        MUiLabel.text = roleName + " 在 " + dateTime + " 挑战你, " + _state;

        NGUITools.SetActive(ShowGO[1 - stateCount], true);
        NGUITools.SetActive(ShowGO[stateCount], false);
    }
}
