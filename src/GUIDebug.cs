/*
 * Draws an on-screen debug overlay with Unity's immediate-mode GUI. LateUpdate samples frame rate
 * and heap size about once per second. While isOpen is true, buttons toggle the panel, clear the
 * log, delete all PlayerPrefs and send OPEN_LOGIN. A text field takes "command:args" input, which
 * Send GM turns into Cmds1 debug requests whose callbacks update UIDataManager and send PureMVC
 * notifications. AddLog numbers each message, wraps it and appends the pieces to linesText, which
 * OnGUI draws ten rows at a time, with a slider once there are ten or more. Awake creates both
 * lists, so AddLog must not run before it.
 */
using UnityEngine;
using ProtoBuf;
using System;
using System.Collections.Generic;

public class GUIDebug : MonoBehaviour {
	public bool isOpen = true;

	private string input = string.Empty;

	/// <summary>
	/// Rows shown at once; also divides Screen.width to give AddLog's wrap length, and is the
	/// default count for the debris command.
	/// </summary>
	private const int displayMAX = 10;

	private UILabel lable;
	private List<string> linesText;
	private List<string> debugInfos;

	/// <summary>
	/// First visible row in linesText; AddLog jumps it to the newest rows and the slider in OnGUI
	/// moves it.
	/// </summary>
	private float verticalValue = 0;
	private float updateInterval = 1;
	
	private float lastInterval;
	private float timeNow;
	private float fps;
	private float ms;
	private float usedMemory;
	private int frames;
	private int index;

	/// <summary>
	/// Number prefixed to the next log entry; Debug Clear resets it to 1.
	/// </summary>
	private int enterIndex = 1;

	private int btnHeight = 40;
	private int btnTop = 10;

	public static GUIDebug Get(GameObject go) {
		GUIDebug debug = go.GetComponent<GUIDebug>();
		if(debug == null) {	
			debug = go.AddComponent<GUIDebug>();
		}
		
		return debug;
	}

	/// <summary>
	/// Only debugInfos is trimmed, oldest first, once it passes 500 entries; linesText keeps
	/// growing until Debug Clear empties it.
	/// </summary>
	public void AddLog(string str) {
		string newStr = enterIndex + ":" + str;
		enterIndex++;
		debugInfos.Add(newStr);
		string tt = WrapText(newStr, Screen.width / displayMAX);
		string[] slipt = tt.Split(new char[] { '\n' });
		linesText.AddRange(slipt);
		if(debugInfos.Count > 500) {
			debugInfos.RemoveAt(0);
		}
		// Below ten lines this is negative, but OnGUI then draws every line and does not use it.
		verticalValue = linesText.Count - displayMAX;
	}

	// Use this for initialization
	void Awake () {
		debugInfos = new List<string>();
		linesText = new List<string>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		++frames;
		timeNow = Time.realtimeSinceStartup;
		// With 45 frames over 1.5 seconds, fps is 30 and ms is 33.33; the Max guard keeps ms
		// finite when fps is 0.
		if (timeNow > lastInterval + updateInterval) {
			fps = (float)frames / (timeNow - lastInterval);
			ms = 1000f / Mathf.Max(fps, 0.00001f);
			frames = 0;
			lastInterval = timeNow;
			usedMemory = UnityEngine.Profiler.usedHeapSize / (1024f * 1024f);
		}
	}

	void OnGUI () {
		GUI.Label(new Rect(10f, Screen.height - 20f, 350f, 200f), string.Format("{0:00.00}FPS ({1:00.00}ms)   Memory:{2:00.00}M", fps, ms, usedMemory));
		if(!isOpen) {
			if (GUI.Button(new Rect(10, btnTop, 80, btnHeight), "Debug ON")) {
				isOpen = true;
			}
		}
		else {
			if (GUI.Button(new Rect(10, btnTop, 80, btnHeight), "Debug OFF")) {
				isOpen = false;
			}

			if (GUI.Button (new Rect (100, btnTop, 85, btnHeight), "Debug Clear")) {
				linesText.Clear ();
				enterIndex = 1;
			}

			input = GUI.TextField(new Rect(210, btnTop + 5, 150, 30), input);
			if (GUI.Button (new Rect(370, btnTop, 85, btnHeight), "Send GM")) {
				if (!string.IsNullOrEmpty(input)) {
					// For example "card:c101,2" calls DebugGetSpecificCard with "c101", 2 and the
					// default 1; int.Parse throws on a non-numeric argument.
					string[] strs = input.ToLower().Split(":".ToCharArray());
					if (strs.Length > 0) {
						switch (strs[0]) {
						case "debris":
						if (strs.Length > 1) {
							string[] infos = strs[1].Split(",".ToCharArray());
							Cmds1.DebugGetSpecificFragment(infos[0], infos.Length > 1 ? int.Parse(infos[1]) : displayMAX, delegate (List<FragmentConfig> list) {
								UIDataManager.Instance.role.Fragments = list;
								PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_DEBRIS_BAG");
							});
						}
						break;
						case "card":
						if (strs.Length > 1) {
							string[] infos = strs[1].Split(",".ToCharArray());
							Cmds1.DebugGetSpecificCard(infos[0], infos.Length > 1 ? int.Parse(infos[1]) : 0, infos.Length > 2 ? int.Parse(infos[2]) : 1, delegate (Role role) {
								UIDataManager.Instance.role = role;
							});
						}
						break;
						case "boss":
						Cmds1.DebugGetEnemy();
						break;
						case "roleinfo":
						if (strs.Length > 1) {
							string[] infos = strs[1].Split(",".ToCharArray());
							Cmds1.DebugChangeRoleInfo((DebugType)(infos.Length > 0 ? int.Parse(infos[0]) : 0), infos.Length > 1 ? int.Parse(infos[1]) : 1, delegate (RoleInfo data) {
								UIDataManager.Instance.role.RoleInfo = data;
								PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
							});
						}
							break;
						}
					}
				}
			}

			if (GUI.Button (new Rect (470, btnTop, 85, btnHeight), "Clear Cache")) {
				PlayerPrefs.DeleteAll ();
			}
			
			if (GUI.Button (new Rect (570, btnTop, 85, btnHeight), "Logout")) {
				PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_LOGIN");
			}
			GUI.Label(
				new Rect(10f, btnHeight + btnTop, Screen.width, 20), "Debug Output:");
			int count = linesText.Count;
			if(count < displayMAX) {
				for(int i = 0; i < count; i++) {
					index = i;
					if(index < count) {
						GUI.Label(
							new Rect(10f, btnHeight + btnTop + 20 + 20 * i, Screen.width, 20), linesText[index]);
					}
				}
			}
			else {
				// The slider value is truncated to an int, so 3.7 shows rows 3 to 12.
				verticalValue = GUI.VerticalSlider(new Rect(0f, btnHeight + btnTop + 20f, 30f, 200f), verticalValue, 0.0f, count - displayMAX);
				for(int i = 0; i < displayMAX; i++) {
					index = (int)verticalValue + i;
					if(index < count) {
						GUI.Label(
							new Rect(10f, btnHeight + btnTop + 20 + 20 * i, Screen.width, 20), linesText[index]);
					}
					else {
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Inserts a newline every lineLength characters of the original text, stepping lineLength + 1
	/// because each insert shifts the rest by one. A length of 170 with lineLength 80 gets breaks
	/// at 80 and 161, leaving pieces of 80, 80 and 10.
	/// </summary>
	string WrapText(string text, int lineLength) {
		int max = text.Length;
		int ln = lineLength;
		string ret = text;
		for(; ln < max; ln += lineLength + 1) {
			ret = ret.Insert(ln, "\n");
		}
		
		return ret;
	}
}
