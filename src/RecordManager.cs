/*
 * Shows one challenge record line: who fought the player, when, and whether the player won, then
 * toggles the pair of objects in ShowGO to match. Each overload writes the label and does the
 * toggle. The JjcSaveConfig overload also keeps the config, so the again button can pass it to
 * ArenaManager.Instance and to ChallengeView.recordView.
 */
using UnityEngine;
using System;

/// <summary>
/// 挑战记录管理器
/// </summary>
public class RecordManager : MonoBehaviour
{
    //记录用户数据
    private Role _role = null;
    /// <summary>
    /// Stays null until SetRecordInfo(JjcSaveConfig) runs, so the again button passes null for
    /// records set through the other overloads.
    /// </summary>
    private JjcSaveConfig _jjcSaveConfig = null;
    [SerializeField]
    public UIButton AgainBtn;
    [SerializeField]
    public UILabel MUiLabel;

    /// <summary>
    /// Needs at least two elements, because each overload reads ShowGO[0] and ShowGO[1].
    /// </summary>
    [SerializeField]
    public GameObject[] ShowGO;

	void Start () 
    {
        EventDelegate.Add(AgainBtn.onClick, AgainBtnCallback);
	}

    //再次挑战
    private void AgainBtnCallback()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        // The two receivers are checked separately, so when both exist each one gets the call.
        if (ArenaManager.Instance != null)
        {
            ArenaManager.Instance.AgainBtnDelegate(_jjcSaveConfig);
        }

        if (ChallengeView.recordView != null)
        {
            ChallengeView.recordView.AgainBtnDelegate(_jjcSaveConfig);
        }
       
    }
    /// <summary>
    /// 设置挑战记录信息
    /// </summary>
    /// <param name="role"></param>
    /// <param name="dateTime"></param>
    /// <param name="state"> true胜利， false失败</param>
    public void SetRecordInfo(Role role, string dateTime, bool state)
    {
        string text = (state == true) ? "你胜利了!" : "你失败了!";
        // A win hides ShowGO[1] and shows ShowGO[0]; a loss the other way round.
        int index = (state == true) ? 1 : 0;

        MUiLabel.text = role.Nick
                            + " 在 "
                            + dateTime
                            + " 与你决斗, "
                            + text;

        Debug.Log("ShowGO[mInt]11..." + ShowGO[index]);
        NGUITools.SetActive(ShowGO[1 - index], true);
        NGUITools.SetActive(ShowGO[index], false);
    }

    /// <summary>
    /// 设置挑战记录信息
    /// </summary>
    /// <param name="role"></param>
    public void SetRecordInfo(Role role)
    {
        _role = role;
        // The integer Range excludes its upper bound, so randNum is 0 or 1 and each outcome is
        // equally likely; the time shown is fixed text.
        int randNum = UnityEngine.Random.Range(0, 2);
        bool state = (randNum == 1) ? true : false;
        // role.Nick is a string, so this calls the private string overload with the 挑战你 wording,
        // not the public Role overload.
        SetRecordInfo(role.Nick, "12:00", state);
    }

    /// <summary>
    /// 根据恩怨点新的更新记录列表
    /// </summary>
    /// <param name="jjcSaveConfig"></param>
    public void SetRecordInfo(JjcSaveConfig jjcSaveConfig)
    {
        _jjcSaveConfig = jjcSaveConfig;
        // Only a winNum of exactly 1 counts as a win; 0, 2 or any other value shows a loss.
        bool state = (jjcSaveConfig.winNum == 1) ? true : false;
        SetRecordInfo(jjcSaveConfig.Nick, System.DateTime.Now.ToShortTimeString(), state);
    }
    /// <summary>
    /// 设置挑战记录信息
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="dateTime"></param>
    /// <param name="state"> true胜利， false失败</param>
    private void SetRecordInfo(string roleName, string dateTime, bool state)
    {
        string text = (state == true) ? "你胜利了!" : "你失败了!";
        // For a loss index is 0, so ShowGO[1] is activated and ShowGO[0] hidden.
        int index = (state == true) ? 1 : 0;
        MUiLabel.text = roleName + " 在 " + dateTime + " 挑战你, " + text;
        NGUITools.SetActive(ShowGO[1 - index], true);
        NGUITools.SetActive(ShowGO[index], false);      
    }
}
