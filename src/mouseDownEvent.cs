/*
 * Splits NGUI's OnPress into onDown for a press and onUP for a release, each given the object; Get
 * returns the existing component or adds one.
 */
using UnityEngine;

public class MouseDownEvent : MonoBehaviour
{
	public delegate void MouseDown(GameObject go);
	public delegate void MouseUP(GameObject go);

	public MouseDown onDown;
	public MouseUP onUP;
	private GameObject mGO;

	void Awake() 
	{
		mGO = gameObject;
	}

	void OnPress(bool pressed)
	{
		// Either handler may be null; only the one matching the press state is called.
		if (onDown != null && pressed) onDown(mGO);
		if (onUP != null && !pressed) onUP(mGO);
	}

	public static MouseDownEvent Get(GameObject go)
	{
		MouseDownEvent script = go.GetComponent<MouseDownEvent>();
		if (script == null) script = go.AddComponent<MouseDownEvent>();
		return script;
	}
}
