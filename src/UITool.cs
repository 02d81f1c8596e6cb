/*
 * Static helpers for an NGUI scene. Init caches the UI root, the cameras, nine anchor objects (one
 * per PanelType below Max) and common panels, and must run before any member that reads them.
 * Views are found under an anchor by name or, if absent, instantiated from the Resources "UI/"
 * folder and parented there; effects go under the "Main" object from "UIEffect/". Lazy properties
 * cache effect components on first use. Other helpers toggle loading and mask panels, show message
 * boxes and floating text, look up skill descriptions by hero name, and set up selection mediators
 * before sending PureMVC notifications.
 */
using UnityEngine;

using System.Collections.Generic;

public class UITool {
	/// <summary>
	/// Values 0 to 8 index panelContainer in Init's order; Max names no anchor, so AddChild and
	/// FindUIGameObject ignore it.
	/// </summary>
	public enum PanelType {
		Center = 0,
		Left = 1,
		Right = 2,
		Top = 3,
		TopLeft = 4,
		TopRight = 5,
		Bottom = 6,
		BottomLeft = 7,
		BottomRight = 8,
		
		Max = 9
	}
	
	public static GUIDebug panel;
	public static UIRoot uiRoot;
	public static UIFont font;

	private static GameObject _camera3D;
	private static GameObject _startTexture;
	
	private static Chouka _chouka;
	private static LianChou _lianchou;
	private static JinHuaManager _jinHua;
	private static ShengJI _shengJi;

	private static GameObject _main;
	private static GameObject _root;
	private static UICamera _camera;

	private static GameObject[] panelContainer;
	//loading
	private static GameObject loading;
	private static GameObject loadingMask;
	private static GameObject coinLoading;
	private static UIPanel maskPanel;
	
	//float text animation
	private static FloatText floatText;
	
	private static UIAtlas itemAtlas;
	//message box
	private static UIPlayTween tipsTween;
	private static UILabel tipsMsg;
	
	/// <summary>
	/// Cached after the first lookup; a destroyed component compares equal to null under Unity's ==
	/// and is then looked up again.
	/// </summary>
	public static Chouka chouka {
		get {
			if (_chouka == null) {
				_chouka = FindUIEffect("Chouka").GetComponent<Chouka>();
			}
			return _chouka;
		}
	}

	public static LianChou lianchou {
		get {
			if (_lianchou == null) {
				_lianchou = FindUIEffect("LianChou").GetComponent<LianChou>();
			}
			return _lianchou;
		}
	}

	public static JinHuaManager jinHua {
		get {
			if (_jinHua == null) {
				_jinHua = FindUIEffect("JinHua").GetComponent<JinHuaManager>();				
			}
			return _jinHua;
		}
	}

	public static ShengJI shengJi {
		get {
			if(_shengJi == null){
				// The LevelUp panel is activated before its ShengJi child is read, and is left
				// active.
				GameObject levelUp = FindUIGameObject("LevelUp", PanelType.Center);
				levelUp.SetActive(true);
				_shengJi = levelUp.transform.Find("ShengJi").GetComponent<ShengJI>();
			}
			return _shengJi;
		}
	}

	public static GameObject camera3D {
		get { return _camera3D; }
	}

	public static UICamera UIcamere {
		get { return _camera; }
	}

	public static GameObject startTexture {
		get {
			if (_startTexture == null)
				_startTexture = FindUIGameObject ("StartTexture", PanelType.Center);
			return _startTexture;
		}
	}

	/// <summary>
	/// Root must have Camera and Camera3DUi children, and Camera must hold the nine anchors;
	/// Transform.Find returns null for a missing name, so the next member access throws.
	/// </summary>
	public static void Init(GameObject root) {
		_main = GameObject.Find("Main");
		
		_root = root;
		uiRoot = root.GetComponent<UIRoot>();

		_camera = _root.transform.Find("Camera").GetComponent<UICamera>();	
		_camera3D = _root.transform.Find("Camera3DUi").gameObject;
		// Order must match PanelType; for example, index 3 is TopAnchor for PanelType.Top.
		panelContainer = new GameObject[9];
		panelContainer[0] = _camera.transform.Find("CenterAnchor").gameObject;
		panelContainer[1] = _camera.transform.Find("LeftAnchor").gameObject;
		panelContainer[2] = _camera.transform.Find("RightAnchor").gameObject;
		panelContainer[3] = _camera.transform.Find("TopAnchor").gameObject;
		panelContainer[4] = _camera.transform.Find("TopLeftAnchor").gameObject;
		panelContainer[5] = _camera.transform.Find("TopRightAnchor").gameObject;
		panelContainer[6] = _camera.transform.Find("BottomAnchor").gameObject;
		panelContainer[7] = _camera.transform.Find("BottomLeftAnchor").gameObject;
		panelContainer[8] = _camera.transform.Find("BottomRightAnchor").gameObject;

		font = panelContainer[0].transform.Find("Font").GetComponent<UIFont>();
		// The loading, coin loading, item atlas and mask objects are found or created here, so the
		// helpers below need Init to have run first.
		loading = FindUIGameObject("Loading", PanelType.Center);
		loadingMask = loading.transform.Find("Mask").gameObject;
		coinLoading = FindUIGameObject("CoinLoading", PanelType.Center);
		floatText = new FloatText();

		itemAtlas = FindUIGameObject("Item", PanelType.Center).GetComponent<UIAtlas>();
		maskPanel = FindUIGameObject ("Mask", PanelType.Center).GetComponent<UIPanel> ();
	}

	/// <summary>
	/// Depth is set only when showing; hiding keeps the last depth.
	/// </summary>
	public static void ShowMask (bool isShow, int depth = 0) {
		NGUITools.SetActive (maskPanel.cachedGameObject, isShow);
		if (isShow)
			maskPanel.depth = depth;
	}
	
	/// <summary>
	/// The key is the hero name plus a fixed suffix, and a missing table or key gives string.Empty.
	/// This lookup reads UIDataManager; the next three read Global.SkillDescDict.
	/// </summary>
	public static string GetSkillKillUpDesc(string heroName) {
		string displayDesc = heroName + "的必杀技";
		if (UIDataManager.Instance.SkillUpDesDic != null && UIDataManager.Instance.SkillUpDesDic.ContainsKey(displayDesc)) {
			return UIDataManager.Instance.SkillUpDesDic[displayDesc];
		}
		return string.Empty;
	}

	public static string GetSkillKillDesc(string heroName) {
		string displayDesc = heroName + "的必杀技";
		if (Global.SkillDescDict != null && Global.SkillDescDict.ContainsKey(displayDesc)) {
			return Global.SkillDescDict[displayDesc];
		}
		return string.Empty;
	}
	
	public static string GetSkillCaptainDesc(string heroName) {
		string displayDesc = heroName + "的统帅计";
		if (Global.SkillDescDict != null && Global.SkillDescDict.ContainsKey(displayDesc)) {
			return Global.SkillDescDict[displayDesc];
		}
		return string.Empty;
	}
	
	public static string GetSkillViceDesc(string heroName) {
		string displayDesc = heroName + "的特性技";
		if (Global.SkillDescDict != null && Global.SkillDescDict.ContainsKey(displayDesc)) {
			return Global.SkillDescDict[displayDesc];
		}
		// Only this lookup logs the missing key.
		Log.Fenmetro(displayDesc);
		return string.Empty;
	}
	
	public static void ShowCardDetail (object vo, CardDetailView.Tab tab = CardDetailView.Tab.Card) {
		// The tab is stored on CardDetailMediator before either notification is sent; both debris
		// tabs open the debris detail instead of the card detail.
		CardDetailMediator.Instance.currTab = tab;
		if (tab == CardDetailView.Tab.BagDebris || tab == CardDetailView.Tab.Debris) {
			PureMVC.Patterns.Facade.Instance.SendNotification ("OPEN_DEBRIS_DETAIL", vo);
		} else {
			PureMVC.Patterns.Facade.Instance.SendNotification ("OPEN_CARD_DETAIL", vo);
		}
	}

	/// <summary>
	/// Active state changes only on a mismatch; the mask setting applies only when showing, so
	/// hiding leaves the mask as it was.
	/// </summary>
	public static void ShowLoading (bool isShow, bool showMask = true) {
		if (isShow != loading.activeSelf)
			loading.SetActive (isShow);
		if (isShow && showMask != loadingMask.activeSelf)
			loadingMask.SetActive (showMask);
	}

	public static void ShowCoinLoading (bool isShow) {
		NGUITools.SetActive(coinLoading, isShow);
	}

	public static void SetCardIcon (string iconName, UISprite iconSprite) {
		iconSprite.atlas = itemAtlas;
		// Falls back to sprite "C103202" when the atlas has no sprite named iconName.
		iconSprite.spriteName = itemAtlas.GetSprite (iconName) != null ? iconName : "C103202";
	}

	/// <summary>
	/// BagSelectMediator is configured before OPEN_BAG_SELECT is sent: single selection here
	/// (SetFilter's last argument false, one target item), multiple selection in OpenBagMultiSelect
	/// (true, a target list).
	/// </summary>
	public static void OpenBagSelect (List<int> filterIndex, List<string> filterCardId, BaseItem item, BagSelectMediator.Type type, VoidDelegate callback = null) {
		BagSelectMediator.Instance.sourceType = type;
		BagSelectMediator.Instance.SetFilter (filterIndex, filterCardId,false);
		BagSelectMediator.Instance.targetItem = item;
		BagSelectMediator.Instance.selectCallback = callback;
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BAG_SELECT");
	}
	
	public static void OpenBagMultiSelect (List<int> filterIndex, List<string> filterCardId, List<BaseItem> itemList, BagSelectMediator.Type type, VoidDelegate callback = null) {
		BagSelectMediator.Instance.sourceType = type;
		BagSelectMediator.Instance.SetFilter (filterIndex, filterCardId, true);
		BagSelectMediator.Instance.targetItemList = itemList;
		BagSelectMediator.Instance.selectCallback = callback;
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BAG_SELECT");
	}	
	
	public static void OpenDebrisSelect (List<string> filterGuid, BaseItem source, DebrisSelectMediator.Type type = DebrisSelectMediator.Type.Debris) {
		DebrisSelectMediator.Instance.sourceType = type;
		DebrisSelectMediator.Instance.SetFilter(filterGuid);
		// The source item travels as the notification body.
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_DEBRIS_SELECT", source);
	}

	public static void ShowMsgBox (string text) {
		Log.Fenmetro ("MsgBox:" + text);
		// Logged first, then shown with a fixed title and button label.
		MsgBox.Instance.Show (null, "提示", text, "确定");
	}
	
	public static void ShowFloatMsg (string text) {
		Log.Fenmetro ("FloatMsg:" + text);
		// The TipsMsg panel, its tween and its label are looked up once, on first use; resetOnPlay
		// makes each call replay the tween from its start.
		if (tipsMsg == null) {
			Transform alert = FindUIGameObject("TipsMsg", PanelType.Center).transform;
			tipsTween = alert.GetComponent<UIPlayTween>();
			tipsTween.resetOnPlay = true;
			tipsMsg = alert.Find("Label_tips").GetComponent<UILabel>();
		}
		tipsMsg.text = text;
		tipsTween.Play (true);
	}

	public static void AddChild(GameObject child, PanelType type) {
		if(type == PanelType.Max) return;
		AddChild(child, panelContainer[(int)type]);
	}
	
	/// <summary>
	/// Reparenting resets local position, rotation and scale, copies the parent's layer and matches
	/// its active state; a child already under this parent is left untouched.
	/// </summary>
	public static void AddChild(GameObject child, GameObject parent) {
		if(parent != null && child != null) {
			Transform cT = child.transform;
			if(cT.parent != parent.transform) {
				cT.parent = parent.transform;
				cT.localPosition = Vector3.zero;
				cT.localRotation = Quaternion.identity;
				cT.localScale = Vector3.one;
				child.layer = parent.layer;
				NGUITools.SetActive(child, parent.activeSelf);
			}
		} else {
			Debug.LogError("AddChild null");
		}
	}
	
	/// <summary>
	/// Returns the child of Main with this name, or instantiates the UIEffect prefab under Main and
	/// renames it, dropping Unity's "(Clone)" suffix, so later calls find it.
	/// </summary>
	public static GameObject FindUIEffect(string name) {
		Transform each = _main.transform.Find(name);
		GameObject ret;
		if(each == null) {
			ret = Object.Instantiate(Resources.Load("UIEffect/" + name)) as GameObject;
			if(ret != null) {
				ret.transform.parent = _main.transform;
				ret.name = name;
				ret.transform.localPosition = Vector3.zero;
				ret.transform.localScale = Vector3.one;
			}
		} else {
			ret = each.gameObject;
		}
		return ret;
	}
	
	/// <summary>
	/// Returns null for Max or when Resources has no UI prefab with this name; a new instance is
	/// renamed as in FindUIEffect but keeps the prefab's own local position.
	/// </summary>
	public static GameObject FindUIGameObject(string name, PanelType type) {
		if(type == PanelType.Max) return null;

		Transform each = panelContainer[(int)type].transform.Find(name); 
		GameObject ret;
		if(each == null) {
		  Object mobj = Resources.Load("UI/" + name);
		  if (mobj == null) 
				return null;
			ret = Object.Instantiate(mobj) as GameObject;
			
			//同时取出Local位移信息，重新生成后需要重设
			Vector3 pos = ret.transform.localPosition;
			
			if(ret != null) {
				ret.transform.parent = panelContainer[(int)type].transform;
				ret.name = name;
				ret.transform.localPosition = pos;		//重设Local位移信息
				ret.transform.localScale = Vector3.one;
			}
		} else {
			ret = each.gameObject;
		}
		return ret;
	}	
}
