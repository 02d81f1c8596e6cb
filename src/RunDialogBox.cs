/*
 * Runs a scripted dialogue sequence between the player character and an NPC before a battle starts
 * or after it is won. Setup_Start or Setup_Win picks the dialogue for the current enemy chapter
 * and stage out of DiaList, copies its lines into _mDialogConfig and shows the first line. Each
 * DialogOnClick then advances _step and refreshes the text, name, portrait and slide positions.
 * After the last line it hands control back to GameManager and hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunDialogBox : MonoBehaviour
{
	public UITexture ManImange;
	public UITexture NpcImage;

	public  GameObject ManBg;
	public  GameObject NpcBg;

	public Transform ManPos;
	public Transform NpcPos;
	public Transform ManMesPos;
	public Transform NpcMesPos;


	public GameObject DialogMessage;
	public GameObject DialogBox;

	public  GameManager GameManager;
	
	public GameObject DialogName;

	public GameObject DialogMesName;
	
	public  Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();

	private List<DialogConfig> _mDialogConfig = new List<DialogConfig>();
	public bool Start = false;
	public bool Win = false;
	public Vector3	DialogMesNamePosNpc;
	public Vector3	DialogMesNamePosMan;
	
	public Vector3 DialogBoxPosNpc;
	public Vector3 DialogBoxPosMan;
	
	private int _step;
	private int _listLength;
	private UILabel _dialogLabel;
	private UILabel _dialognameLabel;

//数据初始化
	private void Awake()
	{
		if (DialogMessage && DialogName && NpcImage!=null)
		{
			_dialogLabel = DialogMessage.GetComponent<UILabel>();
		}
		_dialognameLabel = DialogName.GetComponent<UILabel>();
		GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
		if (_dialogLabel == null || _dialognameLabel == null || NpcImage == null)
		{
			Debug.LogError("_dialogLabel or _dialognameLabel or _npcTexture is null");
		}
	}

	private void PrintInfo(Dictionary<string, NpcDialogConfig> list)
	{
		foreach (var npcDialogConfig in list)
		{
			foreach (var mdialog in npcDialogConfig.Value.DialogList)
			{
				print(mdialog.Message);
			}
		}
	}
	
	/// <summary>
	/// Uses the same key as Setup_Start, for example chapter 2, stage 3 gives "2030", so it can
	/// tell in advance whether a start dialogue exists.
	/// </summary>
	public bool CheckRunDialog() //判断当前阵容章节、关卡是否有对话
	{
		int chapter = DataSource.CurrentEnemyZhen.Chapter;
		int stage = DataSource.CurrentEnemyZhen.Stage;
		int ID = chapter*1000+stage*10;
		if (DiaList.ContainsKey(ID.ToString()))
		{
			return true ;
		}
		else
		{
			return false;
		}
	}
	
	
	/// <summary>
	/// The lookup key is chapter*1000+stage*10. If no entry exists, the list stays empty and a
	/// click with _listLength 0 resumes the game through the empty-list branch of DialogOnClick.
	/// </summary>
	public void Setup_Start(Dictionary<string, NpcDialogConfig> dialist)
	{
		_step = 0 ; //当前的步骤为0
		Start = true ; 
		Win = false;
		DiaList = dialist ; 
		_mDialogConfig.Clear(); 
		
		int chapter = DataSource.CurrentEnemyZhen.Chapter;
		int stage = DataSource.CurrentEnemyZhen.Stage;
		int ID = chapter*1000+stage*10;
		if (DiaList.ContainsKey(ID.ToString()))
		{
			NpcDialogConfig npcDialogConfigs = DiaList[ID.ToString()];
			foreach (var mDialog in npcDialogConfigs.DialogList)
			{
				_mDialogConfig.Add(mDialog);
			}
		}
		_listLength = _mDialogConfig.Count; //个数
		
        SetupDialog();
		
		SetManOrWoman();
		SetDialogMessage();
		SetDialogName();
		SetDialogPics();
		ManOrNpc();
		gameObject.SetActive(true); //必须写在最后
	}
	
	/// <summary>
	/// Win dialogues use the start key plus one, for example chapter 2, stage 3 gives "2031". With
	/// no such entry the win flow continues at once and the box is never shown.
	/// </summary>
	public void Setup_Win(Dictionary<string, NpcDialogConfig> dialist)
	{
		_step = 0 ; //当前的步骤为0
		Start = false ; 
		Win = true;
		DiaList = dialist ; 
		_mDialogConfig.Clear(); 
		
		int chapter = DataSource.CurrentEnemyZhen.Chapter;
		int stage = DataSource.CurrentEnemyZhen.Stage;
		int ID = chapter*1000+stage*10;
		ID = ID +1;
		if (DiaList.ContainsKey(ID.ToString()))
		{
			NpcDialogConfig npcDialogConfigs = DiaList[ID.ToString()];
			foreach (var mDialog in npcDialogConfigs.DialogList)
			{
				_mDialogConfig.Add(mDialog);
			}

			gameObject.SetActive(true);
		}
		else
		{
			GameManager.GameWinNormalContinue();
			gameObject.SetActive(false);
			return;
		}
		
		
		_listLength = _mDialogConfig.Count; //个数
		
		SetupDialog();
		
		SetManOrWoman();
		SetDialogMessage();
		SetDialogName();
		SetDialogPics();
		ManOrNpc();
	}
	
	public void SetMyMesName(string mes,string npcname)
	{
		if (_dialogLabel != null)
		{
			_dialogLabel.text = mes; //MessageBox
		}
		if (_dialognameLabel != null)
		{
			_dialognameLabel.text = npcname; //DialogName
		}
	}
	
	private void SetupDialog()
	{
		// Slides in only the background of the first speaker. ManOrNpc then places both
		// backgrounds for the current line.
		if (_step < _listLength && _mDialogConfig[_step].Cardid!=null) //发现_dialogConfigs[_step]是空引用，所以另写了一个条件判断，排除搜索完毕的情况
		{
			if (_mDialogConfig[_step].Cardid=="zhujue")
			{
				LeanTween.moveLocalX(ManBg, ManPos.position.x, 0.3f);
			}
			else
			{
				LeanTween.moveLocalX(NpcBg, NpcPos.position.x, 0.3f);
			}
		}
	}
	
	
	/// <summary>
	/// When the player character speaks after another line, NpcImage keeps the card of the previous
	/// line's speaker instead of loading one for the player.
	/// </summary>
	private void SetDialogPics()
	{
		if (_step >= _listLength)
		{
			return;
		}
		var name = _mDialogConfig[_step].Cardid;
		if (name == "zhujue" && _step > 0) 
		{
			string name1 = _mDialogConfig[_step - 1].Cardid;
			NpcImage.mainTexture =
				Resources.Load("Card/" + name1) as Texture;
		}
		else
		{
			NpcImage.mainTexture =
				Resources.Load("Card/" + name) as Texture;
		}
	}

	
	/// <summary>
	/// With three lines, clicks at steps 0 and 1 advance, and the click at step 2 resumes the game
	/// through Start or Win and hides the box.
	/// </summary>
	private void DialogOnClick()
	{
		if (_step == _listLength-1)
		{
			if (Start)
			{
				GameManager.SetupNormalContinue(); //对话结束的时候，游戏继续
			}
			else
			{
				GameManager.GameWinNormalContinue(); //对话结束的时候，游戏继续
			}
			gameObject.SetActive(false);
		}
		if (_step < _listLength-1)
		{
			Debug.Log("过场对话中，现在是第 "+_step+" 步");
			++_step;

			SetDialogPics();
			SetDialogMessage();
			SetDialogName() ;
			ManOrNpc();
		}
		// An empty list only resumes the setup flow when Start is set.
		if (_listLength ==0)
		{
			if (Start)
			{
				GameManager.SetupNormalContinue(); //对话结束的时候，游戏继续
			}
			gameObject.SetActive(false);
		}
	}

	private void SetDialogMessage()
	{
		if (_step < _listLength && _mDialogConfig[_step].Message!=null)
		{
			_dialogLabel.text = _mDialogConfig[_step].Message;
		}
	}
	
	private void SetDialogName()
	{
		if (_step < _listLength)
		{
			if (_mDialogConfig[_step].Name!=null)
			{
				_dialognameLabel.text = _mDialogConfig[_step].Name;
			}
			// A speaker named "主角" is shown with the player's own nickname instead.
			if (_mDialogConfig[_step].Name=="主角")
			{
				_dialognameLabel.text = UIDataManager.Instance.role.Nick;
			}
		}
	}
	
	
	/// <summary>
	/// The speaker's background moves to its marker, the other one moves 20000 units aside, and the
	/// name plate follows the speaker's side.
	/// </summary>
	private void ManOrNpc()
	{
		if (_mDialogConfig.Count > _step && _mDialogConfig[_step].Cardid!=null)
		{
			if (_mDialogConfig[_step].Cardid=="zhujue")
			{
				LeanTween.moveLocalX(DialogMesName, DialogMesNamePosMan.x, 0.3f);
				LeanTween.moveLocalX(ManBg, ManPos.localPosition.x, 0.3f);
				LeanTween.moveLocalX(NpcBg, 20000, 0.3f);
			}
			else if(_mDialogConfig[_step].Cardid!="zhujue")
			{
				LeanTween.moveLocalX(DialogMesName, DialogMesNamePosNpc.x, 0.3f);
				LeanTween.moveLocalX(ManBg, -20000, 0.3f);
				LeanTween.moveLocalX(NpcBg, NpcPos.localPosition.x, 0.3f);
			}
		}
	}
	
	/// <summary>
	/// Sex false selects the male portrait and true the female one.
	/// </summary>
	private void SetManOrWoman()
	{
		//性别
		var sex = UIDataManager.Instance.role.Sex;
		if (sex == false) //默认为男性
		{
			ManImange.mainTexture =Resources.Load("ShowCard/player_male") as Texture;
		}
		else
		{
			ManImange.mainTexture = Resources.Load("ShowCard/player_female") as Texture; //女性
		}
	}
}
