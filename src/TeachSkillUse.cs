/*
 * Controls a skill tutorial in a fight through the GameManager that Awake finds by name. Both
 * prompt objects are hidden on enable, then shown by Go_XiaoQiao or Go_JiangZiYa. The finish
 * methods hide the mask and prompt, restore game time and set the next show state.
 */
using UnityEngine;

public class TeachSkillUse : MonoBehaviour 
{
	public GameManager GameManager;
	public GameObject JiangZiYa;
	public GameObject XiaoQiao;
	public bool FinishStep1 = false;
	public GameObject Mask;
	public bool DontReConverTime = false;

	void Awake () 
	{
		GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
	}

    /// <summary>
    /// Null checks allow either prompt to be left unassigned.
    /// </summary>
    void OnEnable()
    {
        if (JiangZiYa)
        {
            JiangZiYa.SetActive(false);
        }

        if (XiaoQiao)
        {
            XiaoQiao.SetActive(false);
        }
    }

	public void OnClick_Mask()
	{
	}

	void Finish_GoJiangZiYa()
	{
		Mask.SetActive(false);
		JiangZiYa.SetActive(false);
		GameManager.RecoverTime();
		GameManager.GameShowState = GameManager.GameShowstate.TeachFinish;
	}

	void Finish_GoXiaoQiao()
	{
        Mask.SetActive(false);
		XiaoQiao.SetActive(false);
		GameManager.RecoverTime();
		GameManager.GameShowState = GameManager.GameShowstate.Continue;
	}

    //点击 遮罩层，停止教学，继续播放原来的战斗脚本
	public void GoTeach()
	{
		JiangZiYa.SetActive(false);
		XiaoQiao.SetActive(false);
		// FinishStep1 latches, so only the first GoTeach call sets the state to Continue; later
		// calls only hide the prompts.
		if (! FinishStep1)
		{
			FinishStep1 = true;
			GameManager.GameShowState = GameManager.GameShowstate.Continue;
		}
	}

	public void Go_XiaoQiao()
	{
		XiaoQiao.SetActive(true);
	}
	
	public void Go_JiangZiYa()
	{
		JiangZiYa.SetActive(true);
	}
}
