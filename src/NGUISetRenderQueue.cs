/*
 * Sets the material render queue of this object's UIWidget to m_RenderQueueNum on Awake, in edit
 * mode too, so a UIWidget must be present.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUISetRenderQueue : MonoBehaviour
{
	
	public int m_RenderQueueNum;
	
	private UIWidget m_NguiWidget;
	
	void Awake()
	{
		m_NguiWidget = (UIWidget)GetComponent("UIWidget");
		m_NguiWidget.material.renderQueue = m_RenderQueueNum;
	}

}
