/*
 * Turns touch drags into rotation of a target transform about its local z axis, with optional
 * momentum, bounds and spring-back. Press records the touch and a drag plane. Drag raycasts the
 * touch onto that plane, converts the movement along the chosen axis into a z change through Move,
 * and adds to the momentum. After release, LateUpdate keeps applying and damping that momentum.
 * With restrictWithin set, ConstrainTargetToBounds clamps z back into restrictFrom..restrictTo, or
 * springs it back, widened by springBound for MomentumAndSpring. Awake can also set up a
 * DragCenterOn with evenly spaced page angles.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragRotationObject : MonoBehaviour
{
  public enum DragEffect
  {
    None,
    Momentum,
    MomentumAndSpring,
  }

  public enum Movement
  {
    Horizontal,
    Vertical,
  }

  public delegate void OnDragNotification ();

  public Transform target;
  public DragEffect dragEffect = DragEffect.MomentumAndSpring;
  public float momentumAmount = 35f;
  public float moveScale = 50f;
  public bool smoothDragStart = true;
  public OnDragNotification onDragStarted;
  public OnDragNotification onDragFinished;

  public Movement movement;
  public bool restrictWithin;
  //Bounds eulerAngles
  public float restrictFrom;
  public float restrictTo;
  public float springBound;
  public float nextPageThreshold;

  public int totalPage = 1;

  protected Transform mTrans;
  protected GameObject mGO;
  protected Plane mPlane;
  protected UIPanel mPanel;
  protected Vector3 mTargetPos;
  protected Vector3 mLastPos;
  protected Vector3 mMomentum = Vector3.zero;
  protected Vector2 mDragStartOffset = Vector2.zero;
  protected bool mDragStarted;

  bool mStarted;
  bool mPressed;
  int mTouchID;


  public UIPanel panel
  {
    get
    {
      return mPanel;
    }
  }

  public bool isDragging
  {
    get
    {
      return mPressed && mDragStarted;
    }
  }

  public Vector3 currentMomentum
  {
    get
    {
      return mMomentum;
    }
    set
    {
      mMomentum = value;
    }
  }

  void Awake ()
  {
    mTrans = transform;
    mGO = gameObject;

    if ( target == null )
    {
      target = mTrans;
    }
    float delta = restrictTo - restrictFrom;
    // restrictFrom is moved into 90..450 while the span to restrictTo is kept. Example: -30..60
    // becomes 330..420.
    restrictFrom = restrictFrom % 360;
    // C# % keeps the sign, so -30 % 360 stays -30, and this loop then adds 360.
    while ( restrictFrom < 90 )
    {
      restrictFrom += 360;
    }
    restrictTo = restrictFrom + delta;
    mPanel = NGUITools.FindInParents<UIPanel> ( mTrans );
    // Pages are built only for restricted rotation with at least two pages, since the divisor c -
    // 1 is zero for a single page.
    if ( restrictWithin && totalPage > 1 )
    {
      float angleProgress;
      DragCenterOn comp = DragCenterOn.Get ( mGO );
      comp.dragRotationTarget = this;
      comp.pageAngles = new List<Vector3> ();
      comp.nextPageThreshold = nextPageThreshold;
      Vector3 origAngle = target.localEulerAngles;
      for ( int i = 0, c = totalPage; i < c; i++ )
      {
        // Pages are spread evenly from restrictFrom to restrictTo while keeping the target's x and
        // y; 330..420 with 4 pages gives 330, 360, 390 and 420.
        angleProgress = Mathf.Lerp ( restrictFrom, restrictTo, ( float ) i / (float)( c - 1 ) );
        comp.pageAngles.Add ( new Vector3 ( origAngle.x, origAngle.y, angleProgress ) );
      }
    }
  }

  void OnDisable ()
  {
    mStarted = false;
  }

  public void Press ( bool pressed )
  {
    if ( !enabled || !NGUITools.GetActive ( mGO ) || target == null )
      return;

    if ( pressed )
    {
      // A second press while one is held is ignored; mTouchID lets only the same touch drag or
      // release.
      if ( !mPressed )
      {
        mTouchID = UICamera.currentTouchID;
        mPressed = true;
        mStarted = false;
        mDragStarted = false;
        // Any earlier coasting and spring are stopped so the finger takes over directly.
        CancelMovement ();
        CancelSpring ();

        Transform trans = UICamera.currentCamera.transform;
        // The drag plane faces back along the panel's rotation, or the camera's when there is no
        // panel, and passes through the pressed world point.
        mPlane = new Plane ( ( mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation ) * Vector3.back, UICamera.lastWorldPosition );
      }
    }
    else if ( mPressed && mTouchID == UICamera.currentTouchID )
    {
      mPressed = false;
      if ( restrictWithin )
      {
        //松手后马上恢复正常的滚动限制
        if ( dragEffect != DragEffect.MomentumAndSpring )
        {
          // On release an out-of-range angle springs back (immediate is false), either to the
          // strict range or to the range widened by springBound.
          if ( ConstrainTargetToBounds ( target, restrictFrom, restrictTo, false ) )
            CancelMovement ();
        }
        else
        {
          if ( ConstrainTargetToBounds ( target, restrictFrom - springBound, restrictTo + springBound, false ) )
            CancelMovement ();
        }
      }

      if ( onDragFinished != null )
        onDragFinished ();
    }
  }

  public void Drag ()
  {
    if ( mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive ( mGO ) && target != null )
    {
      UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

      // With smoothDragStart, the total delta at the first drag event is subtracted from later
      // touch positions, so the rotation does not jump by the distance already moved.
      if ( smoothDragStart && !mDragStarted )
      {
        mDragStarted = true;
        mDragStartOffset = UICamera.currentTouch.totalDelta;
        if ( onDragStarted != null ) onDragStarted ();
      }

      Ray ray = smoothDragStart ? UICamera.currentCamera.ScreenPointToRay ( UICamera.currentTouch.pos - mDragStartOffset ) : UICamera.currentCamera.ScreenPointToRay ( UICamera.currentTouch.pos );
      float dist = 0f;

      if ( mPlane.Raycast ( ray, out dist ) )
      {
        Vector3 currentPos = ray.GetPoint ( dist );
        Vector3 offset = currentPos - mLastPos;
        mLastPos = currentPos;

        // The first hit only seeds mLastPos; its offset is zeroed because mLastPos may still hold
        // a point from an earlier drag.
        if ( !mStarted )
        {
          mStarted = true;
          offset = Vector3.zero;
        }

        if ( offset.x != 0f || offset.y != 0f )
        {
          offset *= moveScale;
        }

        if ( dragEffect != DragEffect.None )
        {
          // Momentum moves two thirds of the way toward itself plus offset*0.01*momentumAmount;
          // with amount 35 and an offset of 1, that adds about 0.23.
          mMomentum = Vector3.Lerp ( mMomentum, mMomentum + offset * ( 0.01f * momentumAmount ), 0.67f );
        }
        Vector3 eulerAngles = target.localEulerAngles;
        // Move subtracts the axis offset from z in mTargetPos, which LateUpdate keeps in step with
        // the target while pressed.
        Move ( movement == Movement.Horizontal ? offset.x : offset.y );
        if ( restrictWithin )
        {
          if ( dragEffect != DragEffect.MomentumAndSpring )
          {
            if ( ConstrainTargetToBounds ( target, restrictFrom, restrictTo, true ) )
              CancelMovement ();
          }
          else
          {
            // For MomentumAndSpring, leaving the strict range only stops any running spring, while
            // the hard clamp sits springBound further out; 330..420 with springBound 20 lets a
            // drag reach 310..440.
            if ( ConstrainTargetToBounds ( target, restrictFrom, restrictTo, false ) )
              CancelSpring();

            if ( ConstrainTargetToBounds ( target, restrictFrom - springBound, restrictTo + springBound, true ) )
              CancelMovement ();
          }
        }
      }
    }
    
  }

  void Move ( float delta )
  {
    mTargetPos.z -= delta;
    target.localEulerAngles = mTargetPos;
  }

  void LateUpdate ()
  {
    if ( target == null ) return;
    
    float delta = RealTime.deltaTime;

    if ( !mPressed )
    {
      // After release, leftover momentum on the active axis keeps rotating the target, damped each
      // frame by SpringDampen at strength 9.
      if ( Mathf.Abs ( movement == Movement.Horizontal ? mMomentum.x : mMomentum.y ) > 0.0001f )
      {
        Vector3 tempVec = NGUIMath.SpringDampen ( ref mMomentum, 9f, delta );
        Move ( movement == Movement.Horizontal ? tempVec.x : tempVec.y );
        if ( restrictWithin )
        {
          // Snaps at once only when dragEffect is None and springs back otherwise; inside the
          // range any spring is stopped so momentum alone drives the motion.
          if ( ConstrainTargetToBounds ( target, restrictFrom, restrictTo, dragEffect == DragEffect.None ) )
            CancelMovement ();
          else
            CancelSpring ();
        }
        // Raised when momentum falls below the cutoff, which lets DragCenterOn choose a page after
        // coasting.
        if ( Mathf.Abs ( movement == Movement.Horizontal ? mMomentum.x : mMomentum.y ) < 0.0001f )
        {
          if ( onDragFinished != null ) onDragFinished ();
        }
        return;
      }
    }
    else
    {
      // While pressed, mTargetPos follows the real angle so that Move starts from it.
      mTargetPos = target != null ? target.localEulerAngles : Vector3.zero;
    }

    NGUIMath.SpringDampen ( ref mMomentum, 9f, delta );
  }

  public void CancelMovement ()
  {
    mTargetPos = target != null ? target.localEulerAngles : Vector3.zero;
    mMomentum = Vector3.zero;
  }

  public void CancelSpring ()
  {
    SpringRotation sr = target.GetComponent<SpringRotation> ();

    if ( sr != null )
      sr.enabled = false;
  }

  public bool ConstrainTargetToBounds ( Transform target, float from, float to, bool immediate )
  {
    float z = target.localEulerAngles.z;
    // z is read in 0..360 and shifted into 90..450 like the bounds; for example, 20 becomes 380,
    // which lies inside 330..420.
    z = z < 90 ? z + 360 : z;
    // The bounds may be given in either order.
    float lFrom = Mathf.Min ( from, to );
    float lTo = Mathf.Max ( from, to );
    float clampZ = Mathf.Clamp ( z, lFrom, lTo );

    if ( z < lFrom || z > lTo )
    {
      Vector3 springVector3 = new Vector3 ( target.localEulerAngles.x , target.localEulerAngles.y, clampZ );
      // immediate sets the clamped angle at once and stops any spring; otherwise a SpringRotation
      // of strength 13 eases toward it. Returns true whenever z was outside the bounds.
      if ( immediate )
      {
        target.localEulerAngles = springVector3;
        SpringRotation sr = target.GetComponent<SpringRotation> ();
        if ( sr != null )
        {
          sr.enabled = false;
        }
      }
      else
      {
        SpringRotation sp = SpringRotation.Begin ( target.gameObject, springVector3, 13f );
        sp.ignoreTimeScale = true;
      }
      return true;
    }
    return false;
  }
}
