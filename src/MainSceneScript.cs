/*
 * Lets the player swipe to rotate the scene around its z axis and snap between three preset
 * angles. EasyTouch swipe events drive it. A slow swipe rotates the transform directly by an
 * amount scaled from finger movement. A long, fast swipe instead moves moveIndex one step through
 * angleArr and marks the drag FASTDRAG. On swipe end, checkMove starts a Lerp toward the chosen
 * angle, run in Update, if the drag was quick; otherwise it undoes the index step. dragTime is a
 * coarse clock that InvokeRepeating advances and swipe start resets.
 */
using UnityEngine;

public class MainSceneScript : MonoBehaviour
{

    public float value = 2;
    public float MaxMoveSpeed = 15;
    private const float checkFastLength = 40;
    private const float checkFastDragTiem = 0.25f;
    private Vector2 startPoint;
    private Vector2 endPoint;
    private bool startMove;
    private bool canMove;
    private float aimAngle;
    private bool hasAddindex;
    private Quaternion targetRotation;
    private float moveNumber = 0.03f;
    //x轴上当前拖拽点
    private Vector2 lastPoint = new Vector2(0, 0);
    /// <summary>
    /// Snap angles in degrees, chosen by moveIndex. moveIndex starts at 1, which is -40.
    /// </summary>
    private float[] angleArr = new float[] { -80f, -40f, 10 };
    private int moveIndex = 1;
    private float dragTime = 0;
    private MOVETYPE dragType;
    private MOVEDIRCTION dirction;

    public enum MOVEDIRCTION
    {
        LEFT = 0,
        RIGHT = 1
    };

    public enum MOVETYPE
    {
        NORMALDRAG = 0,
        FASTDRAG = 1
    };
    private void Start()
    {
        value = 2f;
        MaxMoveSpeed = 15f;
        // Starts after 1 s and repeats every 0.25 s, so dragTime grows in 0.25 s steps. A swipe
        // counts as quick while at most one tick has passed since it began.
        this.InvokeRepeating("checkDragTime", 1, checkFastDragTiem);
    }
    private void checkDragTime()
    {
        dragTime += checkFastDragTiem;
    }
    void Update()
    {
        if (startMove)
        {
            // After a snap, the factor is 0.1 per frame. If a new swipe starts during a snap,
            // hasAddindex is false and the factor becomes Time.time * 0.1. Quaternion.Lerp clamps
            // that to 1 once Time.time passes 10 s, which finishes the rotation in one frame.
            float a = hasAddindex == true ? 0.1f : Time.time * 0.1f;
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, a);
        }
        // Unity's Quaternion == allows a small tolerance, so the Lerp does end.
        if (transform.rotation == targetRotation)
            startMove = false;
    }
    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void On_SwipeStart(Gesture gesture)
    {
        dragTime = 0;
        dragType = MOVETYPE.NORMALDRAG;
        hasAddindex = false;
        lastPoint = new Vector2(gesture.position.x, gesture.position.y);
        if (gesture.fingerIndex == 0)
        {
        }

    }
    void On_Swipe(Gesture gesture)
    {
        var magnitude = gesture.swipeVector.magnitude;
        startPoint = new Vector2(gesture.position.x, gesture.position.y);
        float num = lastPoint.x - startPoint.x;
        moveNumber = num == 0 ? 1 : num;
        // Example: magnitude 8 gives 0.006 * 8 = 0.048. Magnitude 30 with a 20 px x change gives
        // 20 * 0.0025 = 0.05. Either result is then capped at 0.12.
        moveNumber = magnitude < 10 ? System.Math.Abs(0.006f * magnitude) : System.Math.Abs(moveNumber * 0.0025f);
        moveNumber = moveNumber > 0.12f ? 0.12f : moveNumber;
        lastPoint = startPoint;
        // A snap needs magnitude above 40 and a capped moveNumber. That means at least 48 px of
        // horizontal movement in one event, since 48 * 0.0025 = 0.12.
        canMove = magnitude > checkFastLength && moveNumber >= 0.12f ? true : false;
        if (magnitude > MaxMoveSpeed)
        {
            magnitude = MaxMoveSpeed;
        }
        if (gesture.swipe == EasyTouch.SwipeType.Left)
        {
            // rotation.z is the quaternion component, not an angle in degrees. Together with the
            // -0.6 check below, it bounds how far free dragging can turn.
            if (transform.rotation.z < 0.2f && Global.SceneCanTouch)
            {
                // hasAddindex allows at most one index step per swipe; later events in that swipe
                // rotate freely.
                if (moveIndex < angleArr.Length - 1 && canMove && !hasAddindex)
                {
                    dragType = MOVETYPE.FASTDRAG;
                    hasAddindex = true;
                    moveIndex += 1;
                    dirction = MOVEDIRCTION.RIGHT;
                }
                else {
                    Rotate(transform, moveNumber * magnitude * value);
                }
            }
        }
        else if (gesture.swipe == EasyTouch.SwipeType.Right)
        {
            if (transform.rotation.z > -0.6f && Global.SceneCanTouch)
            {
                if (moveIndex > 0 && canMove && !hasAddindex)
                {
                    dragType = MOVETYPE.FASTDRAG;
                    moveIndex -= 1;
                    hasAddindex = true;
                    dirction = MOVEDIRCTION.LEFT;
                }
                else
                {
                    Rotate(transform, -moveNumber * magnitude * value);
                }
            }

        }
    }
    /// <summary>
    /// 结束滑动的事件
    /// </summary>
    /// <param name="gesture"></param>
    void On_SwipeEnd(Gesture gesture)
    {
        float angle = gesture.GetSwipeOrDragAngle();
        endPoint = new Vector2(gesture.position.x, gesture.position.y);
        checkMove();
    }
    void Rotate(Transform tf, float z)
    {
        tf.Rotate(tf.forward, z);
    }
    /// <summary>
    /// 设置要停靠的角度
    /// </summary>
    void checkMove()
    {
        aimAngle = angleArr[moveIndex];
        // A snap needs a fast swipe ending within checkFastDragTiem; otherwise the map stays where
        // it was dragged and moveIndex is restored.
        if (dragType == MOVETYPE.FASTDRAG && dragTime <= checkFastDragTiem)
        {
            targetRotation = Quaternion.AngleAxis(aimAngle, Vector3.forward);
            startMove = true;
        }
        else if (dragType == MOVETYPE.FASTDRAG)
        {
            // Undoes the earlier step: a RIGHT move had added 1, so 1 is subtracted.
            moveIndex += dirction == MOVEDIRCTION.RIGHT ? -1 : 1;
            dragType = MOVETYPE.NORMALDRAG;
        }
    }
}
