/*
 * Switches between the hero embattle view and a vertical list of ChooseTeam children. Sort saves
 * the battle config, shows the list and springs each child into place. A child's Select then calls
 * ChooseNum and Rest, which hides the list and reopens the heroes. Tip bobs while this object is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseTeamManager : MonoBehaviour
{
	public GameObject TeamFrame;
	public GameObject Tip;
	public UiEmbattle UiEmbattle;
	public UILabel UILabel;
	public float cellHeight = 200;
	public List<GameObject> Selecteds;//选中的添加选中框
	public GameObject TeamSelect;

	[ContextMenu("Execute")]
	public void Sort()
	{
		UIDataManager.Instance.SaveBattleConfig();
		UiEmbattle.Heros_Close();
		TeamFrame.SetActive(true);
		TeamSelect.SetActive(false);
		SetSelectedTeam();
		int count = 0;//List count
		for (int i = 0; i < transform.childCount; ++i)
		{
			var child = transform.GetChild(i);
			child.gameObject.SetActive(true);
			var height = child.localPosition.z;
			// Children stack downward from y 0 in steps of cellHeight and keep their own z. With a
			// cellHeight of 200, the third child springs to y -400.
			Vector3 desPos = new Vector3(0, cellHeight*count, height);
			child.GetComponent<ChooseTeam>().StartSpringPos(desPos, 15.0f); 
			count--;
		}
	}

	public void ChooseNum(int val)
	{
		var str = "第" + val + "军团";
		UILabel.text = str;
	}

	public void Rest()
	{
		TeamFrame.SetActive(false);
		TeamSelect.SetActive(true);
		for ( int i = 0; i < transform.childCount; ++i)
		{
			var child = transform.GetChild(i);
			// Children go back to the origin, so the next Sort springs them out from there.
			child.transform.localPosition = Vector3.zero;
			child.gameObject.SetActive(false);
		}

		UiEmbattle.Heros_Open();
	}

	void SetSelectedTeam()//设置被选中的军团
	{
		//清空已选中的
		foreach (var val in Selecteds)
		{
			val.SetActive(false); 
		}
		//选择背景
		if (UiEmbattle.ChooseTeamNum-1<=0)
		{
			UiEmbattle.ChooseTeamNum = 1;
		}
		Selecteds[UiEmbattle.ChooseTeamNum - 1].SetActive(true);
	}

	void OnEnable()
	{
		NGUITools.SetActive(Tip, true);
		Tip.transform.localPosition = new Vector3(0, -35, 0);
		// Tip starts at y -35 and loops between there and -50 every 0.7 seconds until OnDisable
		// cancels it.
		LeanTween.moveLocalY(Tip, -50, 0.7f).setLoopPingPong();
	}

	/// <summary>
	/// Cancels tweens on this object and the Tip bob tween on the Tip object.
	/// </summary>
	void OnDisable()
	{
		LeanTween.cancel(this.gameObject);
		LeanTween.cancel(Tip);
	}
}
