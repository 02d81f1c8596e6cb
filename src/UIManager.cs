/*
 * Singleton that tracks open UI mediators by layer and opens or closes them through their isOpen
 * flag. RegisterDisplay and UnRegisterDisplay keep dicDisplayMediator (per layer) and
 * otherDisplayMediator (opening order) in step. They link a new view to the previous top one so
 * closing it can reopen that one, and they switch the main menu and the mask. MainUI mediators are
 * kept apart and shown or hidden together. The depth helpers place mediators from a base of ten
 * times the layer value.
 */
using System.Collections.Generic;

public class UIManager {
	/// <summary>
	/// Higher values count as above lower ones when back links are set or followed; Second, for
	/// example, has base depth 20.
	/// </summary>
	public enum Layer {
		MainUI = 0,
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		HighTop = 5,
		MessageBox = 6,
		Message = 7
	}

	/// <summary>
	/// The MainUI list is created here because RegisterMainUI indexes it without a key check.
	/// </summary>
	protected UIManager() {
		dicDisplayMediator = new Dictionary<Layer, List<BaseMediator>> ();
		dicDisplayMediator.Add (Layer.MainUI, new List<BaseMediator> ());
		basicDisplayMediator = new List<BaseMediator> ();
		otherDisplayMediator = new List<BaseMediator> ();
	}

	private const int layerDepthStep = 10;

	private static UIManager instance;
	/// <summary>
	/// When true, opening any view outside layer Fourth first closes every other open view.
	/// </summary>
	private bool isOneDisplayPerLayer = true;

	private Dictionary<Layer, List<BaseMediator>> dicDisplayMediator;
	private List<BaseMediator> basicDisplayMediator;
	private List<BaseMediator> otherDisplayMediator;

	public BaseMediator lastOpen;
	public BaseMediator lastClose;

	public static UIManager Instance {
		get {
			if (instance == null)
				instance = new UIManager ();
			return instance;
		}
	}

	/// <summary>
	/// These loops end only if setting isOpen to false takes the mediator out of the list, as
	/// UnRegisterDisplay does.
	/// </summary>
	public void UnRegisterAllDisplay (bool isIncludeMainUI = true) {
		while (otherDisplayMediator.Count > 0)
			otherDisplayMediator [0].isOpen = false;
		if (isIncludeMainUI)
			ShowMainUI (false);
	}

	/// <summary>
	/// Returns true when a view other than the login view is on top, closing it if isClose; returns
	/// false when nothing is open.
	/// </summary>
	public bool UnRegisterLastDisplay (bool isClose = false) {
		if (otherDisplayMediator.Count > 0 && otherDisplayMediator [otherDisplayMediator.Count - 1] != LoginMediator.Instance) {
			if (isClose)
				otherDisplayMediator [otherDisplayMediator.Count - 1].isOpen = false;
			return true;
		}
		return false;
	}

	public void UnRegisterLayerDisplay (Layer layer) {
		if (!dicDisplayMediator.ContainsKey (layer))
			return;
		List<BaseMediator> mediators = dicDisplayMediator [layer];
		while (mediators.Count > 0)
			mediators [0].isOpen = false;
	}

	public void RegisterMainUI (BaseMediator mediator) {
		if (!basicDisplayMediator.Contains (mediator))
			basicDisplayMediator.Add (mediator);
		if (!dicDisplayMediator [Layer.MainUI].Contains (mediator))
			dicDisplayMediator [Layer.MainUI].Add (mediator);
	}

	public void ShowMainUI (bool isShow) {
		for (int i = 0, imax = basicDisplayMediator.Count; i < imax; i++)
			basicDisplayMediator [i].isOpen = isShow;
	}

	public void RegisterDisplay (BaseMediator mediator, bool recordLast = true) {
		if (mediator.uiLayer == Layer.MainUI)
			return;
		// Read before other views are closed, so it names the view that was on top.
		lastOpen = otherDisplayMediator.Count > 0 ? otherDisplayMediator [otherDisplayMediator.Count - 1] : null;
		if (!dicDisplayMediator.ContainsKey (mediator.uiLayer))
			dicDisplayMediator.Add (mediator.uiLayer, new List<BaseMediator> ());
		if (!dicDisplayMediator [mediator.uiLayer].Contains (mediator)) {
			if (isOneDisplayPerLayer && mediator.uiLayer != Layer.Fourth) {
				UnRegisterAllDisplay (false);
			}
			// If that view is also the last closed one, it becomes the back link only when its
			// layer is not above the new one. With nothing open, or with a last closed view in a
			// lower layer, the link is cleared; otherwise an earlier link is kept.
			if (recordLast) {
				if (lastOpen != null && lastOpen == lastClose) {
					if ((int)lastOpen.uiLayer <= (int)mediator.uiLayer) {
						mediator.lastMediator = lastOpen;
					}
				} else if (lastOpen == null) {
					mediator.lastMediator = null;
				} else if (lastClose != null && (int)lastClose.uiLayer < (int)mediator.uiLayer) {
					mediator.lastMediator = null;
				}
			}
			dicDisplayMediator [mediator.uiLayer].Add (mediator);
			otherDisplayMediator.Add (mediator);
			mediator.isOpen = true;
		}
		if (otherDisplayMediator.Count > 0) {
			PureMVC.Patterns.Facade.Instance.SendNotification ("CLOSE_MAIN_MENU");
			// The mask is skipped while the login or pop-box view is open; otherwise it goes to
			// the top depth of the MainUI layer.
			if (!LoginMediator.Instance.isOpen && !PopBoxMediator.Instance.isOpen)
				UITool.ShowMask (true, GetLayerTopDepth (Layer.MainUI));
		}
	}

	public void UnRegisterDisplay (BaseMediator mediator, bool recordLast = true) {
		if (mediator.uiLayer == Layer.MainUI)
			return;
		if (dicDisplayMediator.ContainsKey (mediator.uiLayer) && dicDisplayMediator [mediator.uiLayer].Contains (mediator)) {
			dicDisplayMediator [mediator.uiLayer].Remove (mediator);
			otherDisplayMediator.Remove (mediator);
			mediator.isOpen = false;
			if (recordLast) {
				// Closing reopens the back link only when it sits in the same or a lower layer.
				if (mediator.lastMediator != null && mediator.uiLayer >= mediator.lastMediator.uiLayer) {
					mediator.lastMediator.isOpen = true;
				}
			}
			lastClose = mediator;
		}
		// When nothing remains open, unless the login view itself was closed, the main menu
		// returns and the mask hides.
		if (otherDisplayMediator.Count <= 0 && mediator != LoginMediator.Instance) {
			PureMVC.Patterns.Facade.Instance.SendNotification ("OPEN_MAIN_MENU");
			UITool.ShowMask (false);
		}
	}

	/// <summary>
	/// Sorts the layer with BaseMediator.CompareFunc and returns the endDepth of the last one, or
	/// the layer base when the layer is empty; an empty Third layer gives 30.
	/// </summary>
	public int GetLayerTopDepth (Layer layer) {
		int depth = layerDepthStep * (int)layer;
		if (dicDisplayMediator.ContainsKey (layer)) {
			List<BaseMediator> mediators = dicDisplayMediator [layer];
			if (mediators.Count > 0) {
				mediators.Sort (BaseMediator.CompareFunc);
				int count = mediators.Count;
				depth = mediators [count - 1].endDepth;
			}
		}
		return depth;
	}

	/// <summary>
	/// If the mediator already sorts last, only its startDepth is raised to the layer base.
	/// Otherwise it starts one past the last endDepth, and after re-sorting every startDepth shifts
	/// so the first one starts at the base; with base 20 and the first at 23, each loses 3.
	/// </summary>
	public void SetToLayerTop (BaseMediator mediator) {
		if (!dicDisplayMediator.ContainsKey (mediator.uiLayer))
			return;
		List<BaseMediator> mediators = dicDisplayMediator [mediator.uiLayer];
		int layerStep = layerDepthStep * (int)mediator.uiLayer;
		if (mediators.Count > 0) {
			mediators.Sort (BaseMediator.CompareFunc);
			int count = mediators.Count;
			if (mediators [count - 1] == mediator) {
				if (mediator.startDepth < layerStep)
					mediator.startDepth = layerStep;
				return;
			}
			int topDepth = mediators [count - 1].endDepth;
			mediator.startDepth = topDepth + 1;
			mediators.Sort (BaseMediator.CompareFunc);
			int busyDepth = mediators [0].startDepth;
			if (layerStep == busyDepth)
				return;
			for (int i = 0; i < count; i++) {
				BaseMediator item = mediators [i];
				item.startDepth -= busyDepth - layerStep;
			}
		}
	}
}
