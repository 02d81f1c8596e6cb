/*
 * Gathers every UIPanel under a root, adding one to the root if it has none, and renumbers their
 * depths as a block. The list is collected once, inactive children included, and then sorted.
 * startDepth and endDepth read its first and last entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePanel : BaseView {
    List<UIPanel> panels; //取第一个的depth值，作为start和end的值

	public BasePanel (GameObject go) :base(go) {
        UIPanel thisPanel = go.GetComponent<UIPanel>();
        if (thisPanel == null)
            thisPanel = go.AddComponent<UIPanel>();
        panels = new List<UIPanel>(go.GetComponentsInChildren<UIPanel>(true));
        panels.Sort(UIPanel.CompareFunc);
	}

    /// <summary>
    /// 获取或设置界面的起始深度
    /// </summary>
    public int startDepth {
        get { return (panels.Count > 0) ? panels[0].depth : -1; }
        set {
            // Setting the current value does nothing; any other value renumbers every panel
            // starting from it.
            if (panels.Count > 0 && startDepth != value)
                AdjustDepth(value);
        }
    }

    /// <summary>
    /// 获取界面的结束深度
    /// </summary>
    public int endDepth {
        get { return (panels.Count > 0) ? panels[panels.Count - 1].depth : -1; }
    }

    protected override void InitStatic(){
    }

    /// <summary>
    /// 对显示的界面进行深度调整
    /// </summary>
    /// <param name="start">起始深度</param>
    protected void AdjustDepth(int start) {
        if (panels.Count > 0) {
            int pDepth = panels[0].depth;
            for (int i = 0, count = panels.Count; i < count; i++) {
                UIPanel panel = panels[i];
                if (panel.depth == pDepth) {
                    panel.depth = start;
                }
                else {
                    pDepth = panel.depth;
                    panel.depth = ++start;
                }
            }
        }
    }
}
