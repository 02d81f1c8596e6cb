using UnityEngine;

public class LoginSDK : MonoBehaviour
{
	private AndroidJavaObject sdkJO;
	private AndroidJavaObject jo;
	private AndroidJavaObject manager;
	private AndroidJavaObject initInfo;
	private AndroidJavaObject callbackClass;

	void Start ()
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		manager = new AndroidJavaClass("cn.kkk.commonsdk.CommonSdkManger").CallStatic<AndroidJavaObject>("getInstance");
		initInfo = new AndroidJavaObject("cn.kkk.commonsdk.entry.CommonSdkInitInfo");
		initInfo.Call("setLandScape", true);
		initInfo.Call("setLocation", 4);
		callbackClass = new AndroidJavaObject("com.android.syretec.uc.MyCallbackClass");
		manager.Call("initCommonSdk", jo, initInfo, callbackClass);
		manager.Call("setCommonReloginLisentener", callbackClass);
		#endif
	}
	
	void OnGUI(){
		if(GUI.Button(new Rect(200,200,100,50),"Show Login")){
			#if UNITY_ANDROID
			manager.Call("showLoginView", jo, null, callbackClass);
			#endif
		}
	}
}
