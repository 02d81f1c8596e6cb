/*
 * Boots the game and keeps a single root object alive across scene loads. Awake sets the frame
 * rate and keeps the screen awake, prepares the UI, audio and resource paths, then builds the
 * facade and sends the startup and open-login notifications. Update gives every callback in a
 * static list the current time and frame delta, so other code can tick without its own
 * MonoBehaviour. The UI root height is pinned to the screen's aspect ratio at start and again on
 * each resize. On quit it saves battle config, stage info and volume.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class GameStart : MonoBehaviour {
	/// <summary>
	/// Per-frame callback signature: receives Time.time and Time.deltaTime from Update.
	/// </summary>
	public delegate void DelegateUpdate(float time, float deltaTime);
	public bool debug = true;
	public bool autoUpdate = true;
	/// <summary>
	/// Set in Awake, so it refers to whichever GameStart woke last.
	/// </summary>
	public static GameStart Instance;
	public static GameObject container;
	public static float curTime;
	/// <summary>
	/// Static, so it is shared by every instance; callbacks run in the order they were registered.
	/// </summary>
	protected static List<DelegateUpdate> updateList = new List<DelegateUpdate>();
	public GameObject loginPrefab;
	public bool kkkLogin = false;

	void Awake() {
		Instance = this;
		Application.targetFrameRate = 60;
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the display from dimming.
		Screen.sleepTimeout = -1;
		container = gameObject;
		DontDestroyOnLoad(container);

		// The starting scene needs an active object named UI_Root; the calls below use it without
		// a null check.
		GameObject uiRoot = GameObject.Find("UI_Root");
		DontDestroyOnLoad(uiRoot);

		UITool.Init(uiRoot);
		AudioTool.Init(container.GetComponent<AudioSource>(), uiRoot.GetComponent<AudioSource>());
		// Runs before the startup notification, whose command passes ResManager.Instance.dataPath
		// and netDataPath to the version manager.
		InitResManager();
		if (debug) {
			UITool.panel = GUIDebug.Get(container);
			// In debug mode every Unity log message, not only errors, is routed through
			// ProcessExceptionReport.
			Application.RegisterLogCallback(new Application.LogCallback(ProcessExceptionReport));
		}

		// Must come before any use of Facade.Instance, so that the singleton is a MyFacade whose
		// controller maps StartupCommand; otherwise the next notification would reach no command.
		MyFacade.Init();
		// autoUpdate travels as the notification body, and StartupCommand unboxes it back to a
		// bool.
		Facade.Instance.SendNotification(StartupCommand.CMD_NAME, autoUpdate);
		Facade.Instance.SendNotification("OPEN_LOGIN");
		// ExchangeBase errors close the loading indicator and show the message in a box.
		ExchangeBase.errorCallBack = ErrorCallBack;
		ExchangeBase.carrier = this;

		// 固定UI分辨率
		height = GetUIRootHeight();
		// Setting manual, maximum and minimum to the same value fixes the UI root at that height.
		if (UITool.uiRoot.manualHeight != height) {
			UITool.uiRoot.manualHeight = height;
			UITool.uiRoot.maximumHeight = height;
			UITool.uiRoot.minimumHeight = height;
		}
		UICamera.onScreenResize += ScreenResize;
		
		//------------------------TalkingData------------------------
		//talkingData appid
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID","CHANNEL_ID");
	}
	
	private Vector2 currScreen, newScreen;
	int height;
	void OnGUI(){
		GUI.Label(new Rect(-20,-20,50,50),".");
	}

	/// <summary>
	/// The loop reads Count on every pass, so a callback added during a pass still runs in the same
	/// frame. One throwing callback stops the remaining ones for that frame and leaves curTime at
	/// its old value.
	/// </summary>
	void Update() {
		try {
			for (int i = 0; i < updateList.Count; i++) {
				DelegateUpdate d = updateList[i];
				d(Time.time, Time.deltaTime);
			}
			curTime = Time.time;
		}
		catch (Exception ex) {
			UnityEngine.Debug.LogError("Update Exception : " + ex);
			UnityEngine.Debug.LogError("StackTrace : " + ex.StackTrace);
		}
	}

	void OnApplicationQuit() {
		UIDataManager.Instance.SaveBattleConfig();
		UIDataManager.Instance.SaveStageInfo();
		AudioTool.SaveVolumeSetting();
        
        //----------------------- TalkingData ------------------------
        TalkingDataGA.OnEnd();
	}

	/// <summary>
	/// When kkkLogin is set, this calls the static Java method kkkShowLoginView on
	/// Global.PackageForAndroid + ".GameSdk". The returned flag tells the caller whether that login
	/// took over. The using block releases the Java class reference.
	/// </summary>
	public bool ShowKKKLogin() {
		if (kkkLogin) {
			using (AndroidJavaClass jc = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk")) {
				jc.CallStatic("kkkShowLoginView");
			}
		}
		return kkkLogin;
	}

	void kkkLogoutCallback(string data) {
		Facade.Instance.SendNotification("OPEN_LOGIN");
	}

	/// <summary>
	/// Group 1 is the single digit after "statusCode":" and group 2 is the digits after "userId" :
	/// " with a space on each side of the colon. For example, ...{"statusCode":"0",..."userId" :
	/// "123"} logs in user 123. A non-zero status does nothing.
	/// </summary>
	void KKKKLoginCallback(string data) {
		Regex r = new Regex(".*?\"statusCode\":\"(\\d)\".*\"userId\" : \"(\\d*)\".*");
		if (r.IsMatch(data)) {
			Log.Wsy(" ------------------- 3kwan回调 :" + data);
			Match m = r.Match(data);
			if (m.Groups[1].ToString() == "0") {
				LoginMediator.Instance.UserLogin(m.Groups[2].ToString());
			}
		}else{
			Log.Wsy("----------3kkk notok----------" + data);
		}
	}

	/// <summary>
	/// Errors and exceptions are printed with their stack trace; other log types print only the
	/// message.
	/// </summary>
	void ProcessExceptionReport(string condition, string stackTrace, LogType type) {
		if (type == LogType.Exception || type == LogType.Error) {
			Log.Print("ExceptionReport:"+condition);
			Log.Print("Exception stackTrace:" + stackTrace);
		}else {
			Log.Print(condition);
		}
	}

	void ErrorCallBack(string error) {
		UITool.ShowLoading(false, true);
		UITool.ShowMsgBox(error);
	}

    /// <summary>
    /// Screen size changed
    /// </summary>
    void ScreenResize()
    {
        height = GetUIRootHeight();
        UITool.uiRoot.manualHeight = height;
        UITool.uiRoot.maximumHeight = height;
        UITool.uiRoot.minimumHeight = height;
    }

    /// <summary>
    /// Get the height of the UIRoot (for setting it only). 1280*h/w
    /// </summary>
    int GetUIRootHeight()
    {
        // Keeps a 1280-wide virtual layout: 1920x1080 gives 1280*1080/1920 = 720, and 1024x768
        // gives 960. Integer truncation drops any fraction.
        return (int)(1280f * Screen.height / Screen.width);
    }

	/// <summary>
	/// Editor and Windows player read a ResControl folder beside the project's data folder, while
	/// Android and iOS use persistentDataPath. Any other platform passes empty strings.
	/// </summary>
	void InitResManager() {
		string dataPath = "";
		string netDataPath = "";
		switch (Application.platform) {
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsPlayer:
			dataPath = Application.dataPath + "/../ResControl/";
			netDataPath = "http://res.example:8765/TreasureFiles/ResControl/";
			break;
		case RuntimePlatform.Android:
			dataPath = Application.persistentDataPath + "/";
			netDataPath = "http://res.example:8765/TreasureFiles/ResControl/";
			break;
		case RuntimePlatform.IPhonePlayer:
			dataPath = Application.persistentDataPath + "/";
			netDataPath = "http://res.example:8765/TreasureFiles/ResControl/";
			break;
		}
		ResManager.Instance.InitPath(dataPath, netDataPath, false);
	}

	/// <summary>
	/// A callback that is already in the list is refused with a warning, so none can run twice in
	/// one frame.
	/// </summary>
	public static void RegisterUpdateCallback(GameStart.DelegateUpdate callback) {
		if (updateList.Contains(callback)) {
			Debug.LogWarning("Main.cs, RegisterUpdateCallback: Sorry, Main's updatelist "
				+ "has contains this item:" + callback);
			return;
		}
		updateList.Add(callback);
	}

	/// <summary>
	/// Removing a callback that was never registered only logs a warning.
	/// </summary>
	public static void UnRegisterUpdateCallback(GameStart.DelegateUpdate callback) {
		if (!updateList.Contains(callback)) {
			Debug.LogWarning("Main.cs, UnRegisterUpdateCallback: Sorry, Main's updatelist " +
				"has not contains this item:" + callback);
			return;
		}
		updateList.Remove(callback);
	}
}
