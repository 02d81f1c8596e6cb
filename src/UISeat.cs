/*
 * Runs one hero's skill slot as a state machine. Assigning UiState runs the matching Try check,
 * and only when that check passes does it store the state and run the action of the same name. A
 * cooldown tweens CdValue.fillAmount from 0 to 1 over TotalCd seconds with LeanTween, and on
 * finishing requests CdReady. The speed-up, delay and resume methods cancel that tween, adjust the
 * fill and restart it for the remaining time. A click or drag release requests SkillGo.
 */
using UnityEngine;
using System.Collections;

public class UISeat : MonoBehaviour
{
	public UiSkillManager UiSkillManager;
	public GameManager GameManager;
	public Color AngryColor;
	public UISprite CdValue;
	public UITexture HeroIcon;
	public GameObject SkillReadyEffect;
    public GameObject SkillReadyAngry;
	public BoxCollider BoxCollider;
	public UISprite Hp;
	public UISprite Frame;
	public UISprite FrameKuang;
	private Vector3 _framePos;
	public HeroManager HeroManager;
	protected UIRoot mRoot;
	public bool ShouldReady;
	public int TotalCd;
	public bool HasUseJueXing;
	public bool IsJueXingSkill;

	private TweenColor _bloodRedFlash;
	private GameObject GameObject;
	/// <summary>
	/// Anger-bar fill reached by the previous SetAngryValue call; the next tween starts from this
	/// value.
	/// </summary>
	private float c;
	public UISeat.State _uiState;
	private float s = 1f;

	public enum State
	{
		None,
		CdReady,
		CdRun,
		CdWait,
		CdDie,
		SkillGo,
		Useing,
	}

	/// <summary>
	/// Repeating the current state is ignored and CdDie is always accepted. None and Useing fall to
	/// the default branch and throw.
	/// </summary>
	public State UiState
	{
		get { return _uiState; }
		set
		{
			if (_uiState == value)
				return;

			switch (value)
			{
				case State.CdReady:
					if (TryCdReady())
					{
						_uiState = value;
						CdReady();
					}
					break;
				case State.CdRun:
					if (TryCdRun())
					{
						_uiState = value;
						CdRun();
					}
					break;
				case State.CdWait:
					if (TryWait())
					{
						_uiState = value;
						CdWait();
					}
					break;
				case State.CdDie:
					_uiState = value;
					CdDie();
					break;
				case State.SkillGo:
					if (TrySkillGo())
					{
						_uiState = value;
						SkillGo();
					}
					break;
				default:
					throw new System.ArgumentOutOfRangeException("value");
			}
		}
	}

    void Awake()
    {
		// The low-health flash stays off until BloodIsLow(true), and the slot can't be tapped
		// until CdReady enables the collider.
		_bloodRedFlash = HeroIcon.GetComponent<TweenColor>();
		_bloodRedFlash.enabled = false;
        BoxCollider.enabled = false;
		GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
		GameObject = gameObject;
    }

	public void Setup(HeroManager heroManager)
	{
		NGUITools.SetActive(gameObject, true);
		HeroManager = heroManager;
		GameObject = gameObject;
		mRoot = NGUITools.FindInParents<UIRoot>(transform.parent);
	}

	public void SetupBeiDong()
	{
		// Only passive-skill heroes get the anger bar; TryCdRun refuses timed cooldowns for them.
		if (HeroManager.RoleData.IsBeiDongSkill != 1)
			return;
		CdValue.color = AngryColor;
		IsJueXingSkill = true;
	}

	public void SetAngryValue()
	{
		if (!IsJueXingSkill || HasUseJueXing)
			return;
		LeanTween.cancel(GameObject);
		var num = HeroManager.RoleData.Hp_Max - HeroManager.RoleData.Hp_Current;
		// Fill is lost HP over 40% of max HP; e.g. max 1000 and current 800 give 200 / 400 = 0.5.
		s = num/(HeroManager.RoleData.Hp_Max*0.4f);
		LeanTween.value(GameObject, "ChangeAngryBar", c, s, 0.3f, new object[]
		{
			"ease", LeanTweenType.linear,
			"onCompleteTarget", GameObject,
			"onComplete", "CheckDie"
		});
		c = s;
	}

	private void ChangeAngryBar(float val)
	{
		CdValue.fillAmount = val;
	}

	public void JueXingUse()
	{
	    HasUseJueXing = true;
        SkillReadyAngry.SetActive(true);
	}

	public void BloodIsLow(bool on)
	{
		if (on)
		{
			_bloodRedFlash.enabled = true;
		}
		else
		{
			_bloodRedFlash.ResetToBeginning();
			_bloodRedFlash.enabled = false;
		}
	}

	private bool TryCdRun()
	{
		// Refused for an inactive slot, a passive skill, a dead hero, or a slot that is already
		// dead or ready.
		if (!NGUITools.GetActive(GameObject) || HeroManager.RoleData.IsBeiDongSkill == 1 ||
		    HeroManager.State == HeroManager.MyState.Die || _uiState == State.CdDie || UiState == State.CdReady)
		{
			return false;
		}
		return true;
	}

	private bool TryCdReady()
	{
		// This class sets ShouldReady when the cooldown fill completes, and SkillGo clears it
		// again.
		if (!ShouldReady)
		{
			return false;
		}
		if (HeroManager.State == HeroManager.MyState.Die)
		{
			return false;
		}
		return true;
	}

	private bool TryWait()
	{
		return true;
	}

	private void CdRun()
	{
		SkillReadyEffect.SetActive(false);
        TotalCd = HeroManager.RoleData.SkillCD_Use;
		LeanTween.value(gameObject, "TweenCdValue", 0, 1, TotalCd, new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "OnTweenValueFinish"
			});
	}

	private void CdReady()
	{
		// Tutorial mode without TeachTur hands the slot to the teaching flow. PVP fires the skill
		// automatically, and other modes enable the collider for the player.
		if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME && !GameManager.TeachTur)
		{
			SkillReadyEffect.SetActive(true);
			UiSkillManager.GetTeachSkillButton(this);
			GameManager.GameShowState = GameManager.GameShowstate.Teach;
			return;
		}
		SkillReadyEffect.SetActive(true);
		if (GameManager.GAMEMODE == GameManager.GameMODE.PVP)
		{
			if (!GameManager.SkillCanUse)
			{
				StartCoroutine(Wait_OnClick());
			}
			else
			{
				OnClick();
			}
			// If OnClick's request was refused, keep polling until the skill goes.
			if (UiState != State.SkillGo)
			{
				StartCoroutine(Wait_OnClick());
			}
		}
		else
		{
			BoxCollider.enabled = true;
		}
	}
	/// <summary>
	/// Retries every 0.1 s after an initial 0.4 s wait, stopping once the state leaves CdReady or
	/// reaches SkillGo.
	/// </summary>
	IEnumerator Wait_OnClick()
	{
		yield return new WaitForSeconds(0.4f);
		if (GameManager.SkillCanUse)
			OnClick();
		if (UiState == State.SkillGo)
			yield break;
		while (_uiState == State.CdReady)
		{
			yield return new WaitForSeconds(0.1f);
			if (GameManager.SkillCanUse)
				OnClick();
			if (UiState == State.SkillGo)
				yield break;
		}
	}

	private void CdWait()
	{
		UiState = State.CdWait;
	}

	private void CdDie()
	{
		BloodIsLow(false);
		SkillReadyEffect.SetActive(false);
        SkillReadyAngry.SetActive(false);
		LeanTween.cancel(gameObject);
		CdValue.fillAmount = 0;
		BoxCollider.enabled = false;
		HeroIcon.color = UiSkillManager.DieColor;
	}

	private bool TrySkillGo()
	{
		// Refused unless the slot is ready, animation time is normal, skills are usable and the
		// hero has no ice debuff. A refused slot is passed to UiSkillManager's queue.
		if (_uiState != State.CdReady || !DataSource.AnimationTimeNor ||
		    !GameManager.SkillCanUse || HeroManager.RoleData.HasDebuffIce) //冰冰禁止释放技能
		{
			UiSkillManager.QueueWaitUseSkill(this);
			return false;
		}
		return true;
	}

	private void SkillGo()
	{
		HeroManager.State = HeroManager.MyState.Skill;
		// Clearing ShouldReady makes TryCdReady fail until the next cooldown completes.
		ShouldReady = false;
		BoxCollider.enabled = false;
	}

	public void Revive()
	{
	}

	private void TweenCdValue(float val)
	{
		CdValue.fillAmount = val;
	}

	public void StopCd()
	{
		LeanTween.cancel(gameObject);
	}

	public void Cd_Continue()
	{
		if (_uiState != State.CdRun)
		{
			return;
		}
		if (_uiState == State.CdDie)
			return;
		LeanTween.cancel(gameObject);
		// The remaining time keeps the same rate; e.g. TotalCd 10 and fill 0.3 leave 7 s to go
		// from 0.3 to 1.
		var time = CdValue.fillAmount*TotalCd;
		var newTime = TotalCd - time;
		LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, newTime, new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "OnTweenValueFinish"
			});
	}

	private void OnTweenValueFinish()
	{
		ShouldReady = true;
		UiState = State.CdReady;
	}

	public void SkillCdUpSpeed(int i)
	{
		if (_uiState != State.CdRun)
		{
			return;
		}

		// i is a percent of the full bar; e.g. i 25 at fill 0.5 gives 0.75, with 2.5 s left of a
		// 10 s cooldown.
		var n = i*0.01;
		if (CdValue.fillAmount + (float) n >= 1)
		{
			LeanTween.cancel(gameObject);
			CdValue.fillAmount = 1;
			ShouldReady = true;
			UiState = State.CdReady;
			return;
		}

		LeanTween.cancel(gameObject);
		CdValue.fillAmount += (float) n;
		var time = CdValue.fillAmount*TotalCd;
		var newTime = TotalCd - time;
		LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, newTime, new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "OnTweenValueFinish"
			});
	}

	public void SkillCdUpSpeedMiao(int val)
	{
		if (_uiState != State.CdRun)
		{
			return;
		}
		// val is in seconds; e.g. TotalCd 10, fill 0.5 and val 3 give 8 < 10, so fill becomes 0.8
		// with 2 s left. A val of 5 or more completes at once.
		if (CdValue.fillAmount*TotalCd + val >= TotalCd)
		{
			LeanTween.cancel(gameObject);
			CdValue.fillAmount = 1;
			ShouldReady = true;
			UiState = State.CdReady;
		} else
		{
			LeanTween.cancel(gameObject);
			var add = (float) val/(float) TotalCd;
			CdValue.fillAmount += add;
			// This local c shadows the anger-bar field c.
			var c = CdValue.fillAmount*TotalCd;
			var d = TotalCd - c;
			LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, d, new object[]
			{
				"ease", LeanTweenType.linear,
				"onCompleteTarget", gameObject,
				"onComplete", "OnTweenValueFinish"
			});
		}
            
	}

	public void SkillCdDelay(int i)
	{
		if (_uiState != State.CdRun)
		{
			return;
		}
		LeanTween.cancel(gameObject);
		var n = i*0.01;
		// Pushes the fill back by i percent; e.g. i 20 at fill 0.5 leaves 0.3, with 7 s of a 10 s
		// cooldown to go.
		CdValue.fillAmount -= (float) n;
		var time = TotalCd*CdValue.fillAmount;
		var newTime = TotalCd - time;
		LeanTween.value(gameObject, "TweenCdValue", CdValue.fillAmount, 1, newTime, new object[]
		{
			"ease", LeanTweenType.linear,
			"onCompleteTarget", gameObject,
			"onComplete", "OnTweenValueFinish"
		});
	}
	
	void OnDragStart()
	{
		var delta = UICamera.currentTouch.totalDelta;
		if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
		{
			return;
		}
	}

	void OnDrag(Vector2 delta)
	{
		// NGUI drag deltas are in screen pixels; pixelSizeAdjustment converts them to UIRoot units
		// so that Frame follows the finger.
		var pos = (Vector3) delta*mRoot.pixelSizeAdjustment;
		Frame.transform.localPosition += pos;
	}

	void OnDragEnd()
	{
		if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
		{
			DataSource.AnimationTimeNor = true;
			var ob = GameManager.GuideMameger.InTeachUseSkill;
			if (ob)
			{
				ob.GetComponent<TeachSkillUse>().GoTeach();
				GameManager.RecoverTime();
			}
		}
		Frame.transform.localPosition = _framePos;
		// Unlike OnClick, a drag released while skills are unusable requests nothing.
		if (!GameManager.SkillCanUse)
			return;
		UiState = State.SkillGo;
	}

	public void OnClick()
	{
		if (GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
		{
			DataSource.AnimationTimeNor = true;
			var ob = GameManager.GuideMameger.InTeachUseSkill;
			if (ob)
			{
				ob.GetComponent<TeachSkillUse>().GoTeach();
				GameManager.RecoverTime();
			}
		}
		Frame.transform.localPosition = _framePos;
		UiState = State.SkillGo;
	}
}
