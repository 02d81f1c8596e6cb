/*
 * Static wrappers that, on Android only, call static methods of a Java class through
 * AndroidJavaClass to show a login view, start a payment with server, area, role and amount, or
 * share a file path; on any other platform each returns at once.
 */
using UnityEngine;

public class SDKTool {
	public static void Show3kLoginView() {
		if (Application.platform != RuntimePlatform.Android)
			return;

		using (AndroidJavaClass ajc = new AndroidJavaClass ("com.belreria.Treasure.GameSdk")) {
			ajc.CallStatic ("kkkShowLoginView");
		}
	}
	
	
	public static void Pay3k(string serverId, string areaId, string roleId, int amount) {
		if (Application.platform != RuntimePlatform.Android)
			return;

		using (AndroidJavaClass ajc = new AndroidJavaClass ("com.belreria.Treasure.GameSdk")) {
			ajc.CallStatic ("kkkPay", serverId, areaId, roleId, amount);
		}
	}

	public static void sinaweiboShare(string path) {
		if (Application.platform != RuntimePlatform.Android)
			return;

		using (AndroidJavaClass ajc = new AndroidJavaClass ("com.belreria.Treasure.GameSdk")) {
			ajc.CallStatic ("sinaweiboShare", path);
		}
	}
}
