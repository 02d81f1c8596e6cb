/*
 * Routes NGUI slider and toggle changes and tween completions to one ObjectDelegate with a stored
 * param. Each Add finds or adds the single UIChangeEvent on the target's object, stores callBack
 * and param, and adds OnChange to the target's onChange or onFinished list.
 */
using UnityEngine;

public class UIChangeEvent : MonoBehaviour
{
	public ObjectDelegate callBack;
	private object param;

	public static UIChangeEvent Get(GameObject go)
	{
		UIChangeEvent script = go.GetComponent<UIChangeEvent>();
		if (script == null) script = go.AddComponent<UIChangeEvent>();
		return script;
	}

	public static void Add(UISlider target, ObjectDelegate callBack, object param = null)
	{
		UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
		// There is one component per object, so a later Add on the same object replaces callBack
		// and param for every hook already added there.
		script.callBack = callBack;
		script.param = param;
		EventDelegate.Add(target.onChange, script.OnChange);
	}

	public static void Add(UIToggle target, ObjectDelegate callBack, object param = null)
	{
        // The sound plays once when the hook is added; OnChange itself plays none.
        AudioTool.PlaySound("Ui_button.mp3");
		UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
		script.callBack = callBack;
		script.param = param;
		EventDelegate.Add(target.onChange, script.OnChange);
	}

	public static void Add(UITweener target, ObjectDelegate callBack, object param = null)
	{
		UIChangeEvent script = UIChangeEvent.Get(target.gameObject);
		script.callBack = callBack;
		script.param = param;
		// Tweens report through onFinished instead of onChange; FloatLabel's three tweens all
		// report this way.
		EventDelegate.Add(target.onFinished, script.OnChange);
	}

	public void OnChange()
	{
		if (callBack != null) callBack(param);
	}
}
