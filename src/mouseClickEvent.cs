/*
 * Plays the button sound on each NGUI click of its object, then passes the object to a single
 * onClick delegate. Get reuses the existing component, so assigning onClick replaces an earlier
 * handler.
 */
using UnityEngine;

public class MouseClickEvent : MonoBehaviour
{
	public delegate void MouseClick(GameObject go);

    public MouseClick onClick;
	private GameObject mGO;

	void Awake() 
	{
		mGO = gameObject;
	}

	void OnClick()
	{
        AudioTool.PlaySound("Ui_button.mp3");
		if (onClick != null) onClick(mGO);
	}

	public static MouseClickEvent Get(GameObject go)
	{
		MouseClickEvent script = go.GetComponent<MouseClickEvent>();
		if (script == null) script = go.AddComponent<MouseClickEvent>();
		return script;
	}
}
