// Stand-in for EasyTouch (touch-gesture library): the gesture events are static delegates raised only by
// touch input, which this build never receives.
using System;
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public Vector2 position;
    public Vector2 swipeVector;
    public EasyTouch.SwipeType swipe;

    public float GetSwipeOrDragAngle()
    {
        return (float)(Math.Atan2(swipeVector.y, swipeVector.x) * 180.0 / Math.PI);
    }
}

public class EasyTouch
{
    public enum SwipeType { None, Left, Right, Up, Down, Other }

    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;
}
