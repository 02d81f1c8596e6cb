/*
 * One selectable team entry. Select makes its TeamNum the current team, saves it under the
 * "TeamNum" PlayerPrefs key, rebuilds UiEmbattle and collapses the list. StartSpringPos and Update
 * slide the entry to a layout position.
 */
using UnityEngine;

public class ChooseTeam : MonoBehaviour
{
	public UiEmbattle UiEmbattle;
	public int TeamNum;
	public UILabel UILabel;
	public ChooseTeamManager ChooseTeamManager;

	private Vector3 _targetVector3;
	private float _strength;
	private bool _flag = false;

	public void Select()
	{
		UiEmbattle.Heros_Open();
			//按钮控制
		UiEmbattle.ChooseTeamNum = TeamNum;
		PlayerPrefs.SetInt("TeamNum",TeamNum);
		UiEmbattle.Setup(TeamNum);
		ChooseTeamManager.ChooseNum(TeamNum);
		ChooseTeamManager.Rest();
	}

	void Update()
	{
		if (!_flag)
		{
			return;
		}

		var maxDistance = (_targetVector3 - transform.position).magnitude*0.001f;
		transform.localPosition = NGUIMath.SpringLerp(transform.localPosition, _targetVector3, _strength, Time.deltaTime);
		// Snapping once the entry is close enough keeps the spring from creeping toward the target
		// forever, and clearing _flag lets Update go idle.
		if (maxDistance >= (_targetVector3 - transform.localPosition).magnitude)
		{
			transform.localPosition = _targetVector3;
			_flag = false;
		}
	}

	public void StartSpringPos(Vector3 pos , float strength)
	{
		_targetVector3 = pos;
		_strength = strength;
		_flag = true;
	}
}
