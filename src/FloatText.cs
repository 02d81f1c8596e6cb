/*
 * Shows short floating text popups on a shared NGUI panel and reuses the label objects. FloatText
 * owns one panel object and a pool of FloatLabel instances that only grows. StartPlay takes the
 * first label whose free flag is set, or builds a new one, and passes it the text, the type and a
 * rotating index into FloatLabel.direct. Message text rises and fades; every other type fades,
 * shrinks and follows a per-frame arc from BloodNumEffect. When both tweens a label started have
 * finished, OnFinished hides the label and marks it free again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 浮动文字提示
/// </summary>
public class FloatText
{
	public enum Type
	{
		Msg,
		Blood,
		Crit,
	}
	
	/// <summary>
	/// Rotating index into FloatLabel.direct. It is incremented before use, so the first call reads
	/// index 1 and the ninth call wraps to 0.
	/// </summary>
	private int count;
	private GameObject go;
	private UIPanel mPanel ;
	private List<FloatLabel> labelList;

	public FloatText()
	{
			labelList = new List<FloatLabel>();
			go = new GameObject();
			mPanel = go.AddComponent<UIPanel>();
			go.name = "FloatText";
			UITool.AddChild(go, UITool.PanelType.Center);
			NGUITools.SetActive(go, true);
	}

	/// <summary>
	/// 开始播放
	/// </summary>
	public void StartPlay(string text, Vector3 pos, Type type)
	{
		count++;
		// Keeps count within 0..8 for the nine-entry table, so SetText can index direct without a
		// range check; directions repeat every nine popups.
		count = count % FloatLabel.direct.Length;

		switch (type)
		{
		case Type.Msg:
			// Message text sets panel depth 50 and is passed to UITool.AddChild with Center. Other
			// types leave the depth as it is and pass BottomLeft.
			mPanel.depth = 50;
			UITool.AddChild(go, UITool.PanelType.Center);
			break;
		default:
			UITool.AddChild(go, UITool.PanelType.BottomLeft);
			break;
		}
		
		// Every label is a child of this one object, so each label moves from its own origin and
		// labels still playing stay where they are.
		FloatLabel floatLabel = GetFreeLabel();
		// Null means every pooled label is still playing, so the pool grows by one; labels are
		// never removed from it.
		if (floatLabel == null)
		{
			floatLabel = new FloatLabel(go);
			labelList.Add(floatLabel);
		}
		floatLabel.origin = pos;
		floatLabel.SetText(text, type, count);
		floatLabel.Play();
	}

	private FloatLabel GetFreeLabel()
	{
		// The linear scan returns the earliest free label, so low pool slots are reused first.
		for (int i = 0, len = labelList.Count; i < len; ++i)
		{
			if (labelList[i].free) return labelList[i];
		}
		return null;
	}
}

public class FloatLabel
{
	/// <summary>
	/// Hex colours indexed by (int)FloatText.Type: Msg 0, Blood 1, Crit 2. SetText leaves the
	/// colour unchanged for any type index past the end.
	/// </summary>
	public static string[] clor = new string[]
	{
		"ff0000",//普通
		"ff0000",//暴击
		"ffff00",//菲利激素
	};

	/// <summary>
	/// Direction for each popup slot, read through FloatText's rotating count: 0 rises straight, 1
	/// drifts left, 2 drifts right, as BloodNumEffect applies them.
	/// </summary>
	public static int[] direct = new int[] { 1, 0, 2, 0, 1, 2, 0, 1, 2 };

	private FloatText.Type type;
	private GameObject go;
	private UILabel label;
	/// <summary>
	/// Number of tween finish events since the last release; OnFinished frees the label when it
	/// reaches two.
	/// </summary>
	private int cnt;
	private int direction; // 1--->向左飘；0--->向上飘；2--->向右飘
	/// <summary>
	/// Seconds since Play for the arc effect. Play resets it and BloodNumEffect advances it.
	/// </summary>
	private float time;

	/// <summary>
	/// Pool flag read by FloatText.GetFreeLabel. Play clears it and OnFinished sets it again.
	/// </summary>
	public bool free = true;
	/// <summary>
	/// Local position the animations start from; FloatText sets it before each Play.
	/// </summary>
	public Vector3 origin;

	private TweenPosition pTween;
	private TweenAlpha aTween;
	private TweenScale sTween;

	/// <summary>
	/// Creates the label under the shared parent and adds position, alpha and scale tweens that
	/// share one ease-in-out curve. All three tweens report to OnFinished through the single
	/// UIChangeEvent on the label object, so each finished tween adds one to cnt.
	/// </summary>
	public FloatLabel(GameObject parent)
	{
		label = NGUITools.AddWidget<UILabel>(parent);
		label.pivot = UIWidget.Pivot.Center;
		label.bitmapFont = UITool.font;
		label.fontSize = 35;
		label.overflowMethod = UILabel.Overflow.ResizeFreely;
		label.supportEncoding = true;
		label.depth = 10;
		go = label.gameObject;

		pTween = go.AddComponent<TweenPosition>();
		AnimationCurve ac = AnimationCurve.EaseInOut (0f,0f,1f,1f);
		pTween.animationCurve = ac;
		UIChangeEvent.Add(pTween, OnFinished);

		aTween = go.AddComponent<TweenAlpha>();
		aTween.animationCurve = ac;
		UIChangeEvent.Add(aTween, OnFinished);

		sTween = go.AddComponent<TweenScale>();
		sTween.animationCurve = ac;
		UIChangeEvent.Add(sTween, OnFinished);
	}

	public void SetText(string text, FloatText.Type type, int directIndex)
	{
		label.text = text;
		this.type = type;
		int index = (int)type;
		if (index < FloatLabel.clor.Length)
		{
			label.color = NGUIText.ParseColor(clor[index], 0);
		} 
		// directIndex must lie within direct; FloatText always passes 0..8.
		direction = direct[directIndex];
	}
	
	public void Play()
	{
		// Each branch starts exactly two tweens and disables the third: position and alpha for
		// Msg, alpha and scale otherwise. This is why OnFinished waits for two finish events.
		switch (type)
		{
		case FloatText.Type.Msg:
			int z = -10;
			//产生位移播放
			pTween.ResetToBeginning();
			// Rises 100 units over 1.2 s, from 50 below origin to 50 above it, at z -10.
			pTween.from = origin + new Vector3(0f, -50f, z);
			pTween.to = origin + new Vector3(0f, 50f, z);
			pTween.duration = 1.2f;
			pTween.delay = 0f;
			pTween.PlayForward();
			
			//产生渐变播放
			aTween.ResetToBeginning();
			aTween.from = 1;
			aTween.to = 0;
			aTween.duration = 1.2f;
			aTween.delay = 0f;
			aTween.PlayForward();
			
			//未产生缩放播放
			sTween.enabled = false;
			// Resets the scale, because an earlier arc popup on this pooled label may have left it
			// shrunk to 0.2.
			go.transform.localScale = Vector3.one;
			break;
		default:
			time = 0;
            // Registers the per-frame arc. OnFinished unregisters it, so the arc runs for the 0.2
            // s delay plus the tweens' 1 s.
            GameStart.RegisterUpdateCallback(BloodNumEffect);
			pTween.enabled = false;
			//产生渐变播放
			aTween.ResetToBeginning();
			aTween.from = 1;
			aTween.to = .2f;
			aTween.duration = 1;
			aTween.delay = .2f;
			aTween.PlayForward();
			
			//产生比例缩放
			sTween.ResetToBeginning();
			sTween.duration = 1;
			sTween.delay = .2f;
			sTween.from = Vector3.one;
			sTween.to = .2f * Vector3.one;
			sTween.PlayForward();
			break;
		}

		free = false;
		NGUITools.SetActive(go, true);
	}

	/// <summary>
	/// 播放血量变化的特效
	/// </summary>
    private void BloodNumEffect(float gameTime, float deltaTime)
    {
		//初速度參數
		float vx = 100;
		float vy = 250;
		
		//加速度參數(reverse direction) 重力
		float ay = 400;
		
		//延遲時間
		float delayTime = .2f;
		
		if (go != null)
		{
			// Time past the 0.2 s hold; until then the label stays at origin.
			float ct = time - delayTime; 
			if (ct < 0)
			{
				go.transform.localPosition = origin; 
			}
			else
			{
				// Height is the same in every case: the value at the end of the hold (250*0.2 -
				// 400*0.04 = 34) plus vy*ct - ay*ct*ct. At ct = 0.5 that is 34 + 125 - 100 = 59.
				// Only x differs: -50 for direction 1, +50 for direction 2.
				switch (direction)
				{
				case 0:
					go.transform.localPosition = origin + new Vector3(0, vy * delayTime - ay * delayTime * delayTime + vy * ct - ay * ct * ct, 0);
					break;
				case 1:
					go.transform.localPosition = origin + new Vector3(- vx * ct, vy * delayTime - ay * delayTime * delayTime + vy * ct - ay * ct * ct, 0);
					break;
				case 2:
					go.transform.localPosition = origin + new Vector3(vx * ct, vy * delayTime - ay * delayTime * delayTime + vy * ct - ay * ct * ct, 0);
					break;
				}
			}
			
			// time advances after the position is set, so the first frame after registering draws
			// at time 0.
			time += deltaTime;
		}
    }

	/// <summary>
	/// Called once for each finished tween. The second call hides the label, resets cnt and sets
	/// free; for non-message types it also stops the arc callback.
	/// </summary>
	private void OnFinished(object param)
	{
		cnt++;
		switch (type)
		{
		case FloatText.Type.Msg:
			if (cnt >= 2)
			{
				free = true;
				NGUITools.SetActive(go, false);
				cnt = 0;
			}
			break;
		default:
			if (cnt >= 2)
			{
				NGUITools.SetActive(go, false);
                GameStart.UnRegisterUpdateCallback(BloodNumEffect);
				cnt = 0;
				free = true;
			}
			break;
		}
	}
}
