/*
 * Pulses the object's scale toward ScaleTo while enabled and cancels its tweens when disabled.
 */
using UnityEngine;

public class GoGoTip : MonoBehaviour
{
    public Vector3 ScaleTo;


    void OnEnable()
    {
		LeanTween.scale(this.gameObject, ScaleTo , 0.5f).setLoopPingPong();
    }

	void OnDisable()
	{
		LeanTween.cancel(gameObject);
	}
}
