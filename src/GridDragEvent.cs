/*
 * Drags a copy of an item's sprite and drops it onto another item's GridDropEvent. On press it
 * stores the touch and a camera-facing plane through the hit point, and it turns off its own
 * collider so the release can hit the object underneath. The first drag movement shows target with
 * source's sprite at source's position, hides source and raises startDrag; later movements add the
 * plane offset to target. On release after a drag, Drop passes both items to the drop callback. A
 * false or missing result shows source again, stopDrag reports the result, and target is hidden.
 */
using UnityEngine;

public class GridDragEvent : MonoBehaviour
{
  public delegate void GridStartDrag ( MonoBehaviour source );
  public delegate void GridStopDrag ( MonoBehaviour source, bool isDone );

  public GridStartDrag startDrag;
  public GridStopDrag stopDrag;
  public BaseItem item;
  public GridType type;
  public UISprite target;
  public UISprite source;

  Collider mCollider;
  Plane mPlane;
  Vector3 mLastPos;
  bool mPressed;
  int mTouchID;
  bool mStarted;
  Vector3 pos;

  public static GridDragEvent Get ( GameObject go )
  {
    GridDragEvent comp = go.GetComponent<GridDragEvent> ();
    if ( comp == null )
    {
      comp = go.AddComponent<GridDragEvent> ();
    }
    return comp;
  }

  void Start ()
  {
    mCollider = collider;
    // target stays hidden until a drag actually starts.
    target.cachedGameObject.SetActive ( false );
  }

  void OnDrag ( Vector2 delta )
  {
    if ( mPressed && mTouchID == UICamera.currentTouchID && enabled && target != null )
    {
      UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

      Ray ray = UICamera.currentCamera.ScreenPointToRay ( UICamera.currentTouch.pos );
      float dist = 0f;

      if ( mPlane.Raycast ( ray, out dist ) )
      {
        Vector3 currentPos = ray.GetPoint ( dist );
        Vector3 offset = currentPos - mLastPos;
        mLastPos = currentPos;

        if ( !mStarted )
        {
          mStarted = true;
          offset = Vector3.zero;
          pos = target.transform.localPosition;

          target.cachedGameObject.SetActive ( true );
          source.enabled = false;
          target.atlas = source.atlas;
          target.spriteName = source.spriteName;
          target.transform.position = source.transform.position;
          // The depth is set one above the top of the Second layer so the dragged copy draws over
          // that layer.
          target.panel.depth = UIManager.Instance.GetLayerTopDepth ( UIManager.Layer.Second ) + 1;
          if ( startDrag != null )
          {
            startDrag ( this );
          }
        }

        target.transform.position += offset;
      }
    }
  }

  void OnPress ( bool pressed )
  {
    if ( enabled && NGUITools.GetActive ( gameObject ) && target != null )
    {
      if ( pressed )
      {
        if ( !mPressed )
        {
          mTouchID = UICamera.currentTouchID;
          mPressed = true;
          mStarted = false;
          Transform trans = UICamera.currentCamera.transform;
          mPlane = new Plane ( trans.rotation * Vector3.back, UICamera.lastHit.point );
          mCollider.enabled = false;
        }
      }
      else if ( mPressed && mTouchID == UICamera.currentTouchID )
      {
        mPressed = false;
        mCollider.enabled = true;
        // A press released without any drag movement does not drop.
        if ( mStarted )
          Drop();
      }
    }
  }

  void Drop ()
  {
    Collider col = UICamera.lastHit.collider;
    GridDropEvent drop = null;
    if ( col != null )
    {
      drop = col.gameObject.GetComponent<GridDropEvent> ();
    }

    bool result = false;
    if ( drop != null && drop.callback != null )
    {
      // The callback's return value decides whether the drop counts as done.
      result = drop.callback ( item, drop.item );
    }
    if ( !result )
      source.enabled = true;
    if ( stopDrag != null )
    {
      stopDrag ( this, result );
    }
    target.cachedGameObject.SetActive ( false );

  }
}
