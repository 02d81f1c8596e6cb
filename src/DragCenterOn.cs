/*
 * Snaps a drag-rotated object to the nearest of a list of page angles once a drag ends. Recenter
 * reads the target's current z angle and shifts it by the momentum left on the DragRotationObject.
 * It picks the page whose z is closest and may step one page further when the touch's total drag
 * passes nextPageThreshold. CenterOn then starts a SpringRotation toward the chosen page. The
 * DragRotationObject is either found in parents on first use or handed in through
 * dragRotationTarget, and in both cases its onDragFinished is pointed at OnDragFinished, so a
 * release triggers a recenter.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragCenterOn : MonoBehaviour
{
  public delegate void OnCenterCallback ();

  public List<Vector3> pageAngles;
  public float springStrength = 8f;
  public float nextPageThreshold;
  public SpringRotation.OnFinished onFinished;
  public OnCenterCallback onCenter;

  DragRotationObject dragRotationObj;
  Vector3 mCenteredPage;

  /// <summary>
  /// Setting a non-null object also hooks its onDragFinished; a null value is ignored and any
  /// earlier object stays in use.
  /// </summary>
  public DragRotationObject dragRotationTarget
  {
    set
    {
      if ( value != null )
      {
        dragRotationObj = value;
        dragRotationObj.onDragFinished = OnDragFinished;
      }
    }
  }

  void OnEnable ()
  {
    Recenter ();
  }

  /// <summary>
  /// Called by DragRotationObject on release and when coasting momentum dies out; a disabled
  /// component ignores it.
  /// </summary>
  public void OnDragFinished ()
  {
    if ( enabled )
      Recenter ();
  }

  void OnValidate ()
  {
    // Kept non-negative because Recenter compares the drag delta with both +threshold and
    // -threshold.
    nextPageThreshold = Mathf.Abs ( nextPageThreshold );
  }

  void FindDragRotationObj ()
  {
    dragRotationObj = NGUITools.FindInParents<DragRotationObject> ( gameObject );

    if ( dragRotationObj == null )
    {
      Debug.LogWarning ( GetType () + " requires " + typeof ( DragRotationObject ) + " on a parent object in order to work", this );
      // Disabling the component makes later OnDragFinished calls do nothing.
      enabled = false;
      return;
    }
    dragRotationObj.onDragFinished = OnDragFinished;
  }

  /// <summary>
  /// Returns the component already on the GameObject, adding one only when none is there.
  /// </summary>
  public static DragCenterOn Get ( GameObject go )
  {
    DragCenterOn comp = go.GetComponent<DragCenterOn> ();
    if ( comp == null )
    {
      comp = go.AddComponent<DragCenterOn> ();
    }
    return comp;
  }

  [ContextMenu ( "Execute" )]
  public void Recenter ()
  {
    if ( pageAngles == null || pageAngles.Count == 0 )
      return;

    if ( dragRotationObj == null )
      FindDragRotationObj ();


    // Momentum is projected ahead: with momentumAmount 35 the factor is 3.5, so a momentum x of 2
    // shifts the pick point by 7 degrees.
    Vector3 vel = dragRotationObj.currentMomentum * (dragRotationObj.momentumAmount * 0.1f);

    // The x part is used for horizontal drags and the y part otherwise, and it is subtracted
    // because Move also subtracts deltas from z.
    float pickingZ = dragRotationObj.target.localEulerAngles.z - (dragRotationObj.movement == DragRotationObject.Movement.Horizontal ? vel.x : vel.y);
    // Angles below 90 are lifted by 360 to match the 90..450 range that DragRotationObject.Awake
    // gives page angles; for example, 10 becomes 370.
    pickingZ = pickingZ < 90 ? pickingZ + 360 : pickingZ;


    // Momentum is cleared so LateUpdate stops coasting and only the spring moves the target.
    dragRotationObj.currentMomentum = Vector3.zero;


    // Linear search for the smallest absolute z difference; on a tie the earlier page wins,
    // because only a strictly smaller distance replaces the current choice.
    float mindAngleDistance = float.MaxValue;
    Vector3 angle = pageAngles [ 0 ];
    int closestIndex = 0;
    for ( int ind = 0, total = pageAngles.Count; ind < total; ind++ )
    {
      Vector3 eulerAngles = pageAngles [ ind ];

      float dis = Mathf.Abs ( eulerAngles.z - pickingZ );
      if ( dis < mindAngleDistance )
      {
        mindAngleDistance = dis;
        closestIndex = ind;
        angle = pageAngles [ ind ];
      }
    }

    Log.Fenmetro ( string.Format ( "pickingZ={0}; closest index={1}", pickingZ, closestIndex ) );

    //滚动至下一张图
    if(nextPageThreshold > 0f) {
      // A page step is considered only when the nearest page is still the one last centered,
      // meaning the drag alone was too short to change pages.
      if ( mCenteredPage == pageAngles[closestIndex]
        && UICamera.currentTouch!=null ) {
        UICamera.MouseOrTouch touch = UICamera.currentTouch;
        Vector2 tempVec = touch.totalDelta;
        float dragFrom = 0;
        switch ( dragRotationObj.movement ) {
        case DragRotationObject.Movement.Horizontal:
          dragFrom = tempVec.x;
          break;
        case DragRotationObject.Movement.Vertical:
          dragFrom = tempVec.y;
          break;
        default:
          dragFrom = tempVec.magnitude;
          break;
        }
        Log.Fenmetro ( "delta:"+ dragFrom);
  
  
        // A positive delta past the threshold goes to the previous page and a negative one to the
        // next, each limited by the ends of the list; with threshold 50, a delta of -80 at index 2
        // picks index 3.
        if ( dragFrom > nextPageThreshold ) {
            if ( closestIndex > 0  )
                angle = pageAngles[closestIndex-1];
        }
        else if ( dragFrom < -nextPageThreshold
          && closestIndex < pageAngles.Count - 1 )
            angle = pageAngles[closestIndex+1];
      
      }
    }

    CenterOn ( angle );
  }

  /// <summary>
  /// Records the target and springs toward it only when a DragRotationObject is known; onCenter
  /// fires in either case.
  /// </summary>
  public void CenterOn ( Vector3 targetEulerAngles)
  {
      
    if ( dragRotationObj != null )
    {
      mCenteredPage = targetEulerAngles;
      SpringRotation spring = SpringRotation.Begin ( dragRotationObj.target.gameObject, targetEulerAngles, 13f );
      spring.ignoreTimeScale = true;
      spring.onFinished = onFinished;
    }
    


    if ( onCenter != null )
      onCenter ();
  }
}
