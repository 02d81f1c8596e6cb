/*
 * Slides this object along local X between three fixed positions, 0, 10480 and 20960 (two equal
 * steps), using LeanTween easeInOutQuart tweens.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float duration;
	
	void Start ()
    {
	}

    public void MoveToFight2()      //value：10480  ，value=X*value=配置比例*自身数值
    {
        LeanTween.moveLocalX(gameObject, 10480, duration, new object[] {"ease", LeanTweenType.easeInOutQuart});		//移动的物体，向localx移动10480，周期，移动方式是先加速后减速
    }

    public void MoveToFight3()      //value：20960  ，value=X*value=配置比例*自身数值
    {
        LeanTween.moveLocalX(gameObject, 20960, duration, new object[] {"ease", LeanTweenType.easeInOutQuart});		//移动的物体，向localx移动20960，周期，移动方式是先加速后减速
    }

    public void MoveBack()              //回到初始状态，数值为零
    {
        // MoveBack ignores duration and always takes 4 seconds, then has LeanTween send
        // FinishMoveBack on completion.
        LeanTween.moveLocalX(gameObject, 0, 4f, new object[] {"ease", LeanTweenType.easeInOutQuart, "onComplete", "FinishMoveBack"});
    }
}
