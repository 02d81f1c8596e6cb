/*
 * Counts a UI timer down once per second through InvokeRepeating. Below 10 it starts a scale tween
 * and recolors the label once, guarded by HasTip. At 0 it stops and calls TimeOver unless the game
 * is already won.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour
{
	public GameManager GameManager;
	public UILabel UiLabel;
	public int Time;
	public bool HasTip;
	public Color32 Color32;

	void Awake()
	{
		GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        Time = 90;
	}
        
	public void StarTimeCount(int time)
	{
		Time = time;
		// Cancel first so that a restart never leaves two repeating invokes subtracting twice a
		// second.
		CancelInvoke("TimeSub");
        UiLabel.color = new Color(255, 255, 255);
		UiLabel.text = Time.ToString();
		StartCount();
	}

	public void ContinuTimeCount()
	{
		UiLabel.text = Time.ToString();
		StartCount();
	}

	public void StartCount()
	{
		InvokeRepeating("TimeSub", 1f, 1);
	}

	private void TimeSub()
	{
		Time = Time - 1;
		UiLabel.text = Time.ToString();
		if (Time < 10 && !HasTip)
		{
			HasTip = true;
			UiLabel.GetComponent<TweenScale>().enabled = true;
			UiLabel.color = Color32;
		}
		if (Time == 0)
		{
			CancelInvoke("TimeSub");
			if (GameManager.GameWin)
				return;
			GameManager.TimeOver();
		}
	}

	public void StopTime()
	{
		CancelInvoke("TimeSub");
	}

    void OnDisable()
    {
        CancelInvoke("TimeSub");
    }
}
