/*
 * Captures a region of the screen to a PNG under persistentDataPath and hands its path to a share
 * call. Share picks a target: SinaWeibo runs a coroutine that captures the full screen, waits 0.2
 * seconds, then passes the file to SDKTool. Other targets only log, and the Windows editor returns
 * at once. Init is set in Awake and screenShotPath in Start, so sharing must wait until Start has
 * run.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class UiShare : MonoBehaviour {
	public enum ShareType {
		SinaWeibo, /**<p>新浪微博</p>*/ 
		TencentWeibo, /**<p>腾讯微博</p>*/
		QZone, /**<p>空间</p>*/
		Wechat,/**<p>微信</p>*/
		WechatMoments,/**<p>朋友圈</p>*/
		Renren, /**<p>人人网</p>*/ 
		KaiXin, /**<p>开心网</p>*/
		Douban, /**<p>豆瓣</p>*/ 
	}
	/// <summary>
	/// Points to the most recently woken UiShare.
	/// </summary>
	public static UiShare Init;
	string screenShotPath;

	void Awake() {
		Init = this;
	}
	
	void Start () {
		screenShotPath = Application.persistentDataPath  + "/screenshot.png";
	}
	
	/// <summary>
	/// Captures to the default screenshot path and finishes only when the capture coroutine does.
	/// </summary>
	IEnumerator DoScreenShot(Vector2 startPos, Vector2 endPos) {
		yield return StartCoroutine(DoScreenShot(startPos, endPos, screenShotPath));
	}
	IEnumerator DoScreenShot(Vector2 startPos, Vector2 endPos, string path) {
		// The left edge is the smaller x, and y is Screen.height minus the larger y, converting to
		// bottom-up read coordinates. For example, (0,0) to (1280,720) on a 720-high screen gives
		// x 0, y 0, width 1278, height 718.
		Debug.Log( new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, startPos.y < endPos.y ? (Screen.height - endPos.y) : (Screen.height - startPos.y),
		                    Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2) ) );
		// ReadPixels needs the frame fully rendered, so the read waits for the end of the frame.
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D( (int)Mathf.Abs(endPos.x - startPos.x - 2), (int)Mathf.Abs(endPos.y - startPos.y - 2), TextureFormat.RGB24, false);
		tex.ReadPixels( new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, startPos.y < endPos.y ? (Screen.height - endPos.y) : (Screen.height - startPos.y),
		                         Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2) ), 0, 0);
		tex.Apply();
		/*来时的路—截屏之后生成图片分辨率稍大结果是图片容量稍大，分享到社交软件无法成功通过验证           
		 * 为了降低图片容量提高清晰度两步走：                                                       
		 * 1，使用Bilinear缩放方法缩小图片分辨率
		 * 2，使用PNG格式储存（无效）
		 */
		TextureScale.Bilinear(tex, tex.width / 2, tex.height / 2);
		Destroy(tex); // 释放内存
		SaveScreenShot(tex);
	}
	
	/// <summary>
	/// FileMode.Create overwrites any earlier screenshot at the same path.
	/// </summary>
	void SaveScreenShot(Texture2D tex) {
		byte[] bytes = tex.EncodeToPNG();
		FileStream fs = new FileStream(screenShotPath,FileMode.Create);
		fs.Write(bytes, 0, bytes.Length);
		fs.Flush();
		fs.Close();
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// 截图>APP通知窗口>生成分享Text>Application层调用分享
	/// </summary>
	void ShareXinaWeibo() {
		StartCoroutine(showXinaWeibo());
	}
	
	IEnumerator showXinaWeibo() {
		// The share call waits until the capture coroutine has completed.
		yield return StartCoroutine(DoScreenShot(new Vector2(0, 0), new Vector2(Screen.width, Screen.height)));
		yield return new WaitForSeconds(0.2f);
		SDKTool.sinaweiboShare(screenShotPath);
	}
	
	/// <summary>
	/// 应用内按钮分享接口 
	/// </summary>
	/// <param name="type">分享类型</param>
	public void Share(ShareType type)
	{
		// In the Windows editor no share target runs.
		if(Application.platform == RuntimePlatform.WindowsEditor) return;
		
		switch (type) {
		case ShareType.SinaWeibo:
			ShareXinaWeibo();
			break;	
		case ShareType.TencentWeibo:
			Debug.Log( " -------------------- 腾讯微博未开启 ------------------- dev" );
			break;
			
		case ShareType.Wechat:
			Debug.Log( " -------------------- 微信未开启 ------------------- dev" );
			break;
			
		case ShareType.WechatMoments:
			Debug.Log( " -------------------- 微信朋友圈未开启 ------------------- dev" );
			break;
			
		case ShareType.QZone:
			Debug.Log( " -------------------- QQ空间未开启 ------------------- dev" );
			break;
			
		case ShareType.Renren:
			Debug.Log( " -------------------- 人人网未开启 ------------------- dev" );
			break;
			
		case ShareType.KaiXin:
			Debug.Log( " -------------------- 开心网未开启 ------------------- dev" );
			break;
			
		case ShareType.Douban:
			Debug.Log( " -------------------- 豆瓣未开启 ------------------- dev" );
			break;
		}
	}
}
