/*
 * Turns an NGUI press held for at least half a second of real time into one onLongPress call
 * carrying param. Update runs only while a press is tracked. OnPress enables the component and
 * records the touch, Update fires once and disables itself, and releasing the same touch stops
 * tracking.
 */
using UnityEngine;

public class LongPressEvent : MonoBehaviour
{
	public delegate void LongPress(object param);

	public const float MIN_Time = .5f;

	public LongPress onLongPress;
	public object param;
	private bool mPressed;
	private int mTouchID;
	private float startTime;

	public static LongPressEvent Get(GameObject go, object param = null)
	{
		LongPressEvent script = go.GetComponent<LongPressEvent>();
		if (script == null) script = go.AddComponent<LongPressEvent>();
		// Each Get call replaces param, with null when the argument is omitted.
		script.param = param;
		return script;
	}

	void Awake() 
	{
		// Keeps Update from running until a press starts.
		enabled = false;
		mPressed = false;
	}

	void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so the delay still elapses when the time
		// scale is zero.
		if (mPressed && Time.realtimeSinceStartup - startTime >= MIN_Time)
		{
			enabled = false;
			if (onLongPress != null) onLongPress(param);
		}
	}

	void OnPress (bool pressed)
	{
		if (NGUITools.GetActive(gameObject))
		{
			if (pressed)
			{
				// A second touch while one is held is ignored; only the recorded touch ID can end
				// the press.
				if (!mPressed)
				{
					mTouchID = UICamera.currentTouchID;
					mPressed = true;
                    startTime = Time.realtimeSinceStartup;
					enabled = true;
				}
			}
			else if (mPressed && mTouchID == UICamera.currentTouchID)
			{
				// mPressed stays true after firing until this release, so one held press fires
				// only once.
				mPressed = false;
				enabled = false;
			}
		}
	}
}
