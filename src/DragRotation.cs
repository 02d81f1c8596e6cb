/*
 * Forwards press and drag events from this widget to a DragRotationObject, which is either the
 * assigned rotationObject or one found in parents. mAutoFind marks an object that was found, or
 * that matches the parent, so that the parent search is repeated after each release.
 */
using UnityEngine;

public class DragRotation : MonoBehaviour
{
  public DragRotationObject rotationObject;

  Transform mTrans;
  DragRotationObject mRotation;
  bool mAutoFind;
  bool mStarted;

  void OnEnable ()
  {
    mTrans = transform;
    // Searches again only after Start has run, and only when the object was auto-found or none is
    // cached.
    if ( mStarted && (mAutoFind || mRotation == null) )
      FindRotationObject ();
  }

  void Start ()
  {
    mStarted = true;
    FindRotationObject ();
  }

  void FindRotationObject ()
  {
    DragRotationObject t = NGUITools.FindInParents<DragRotationObject> ( mTrans );

    if ( rotationObject == null )
    {
      rotationObject = t;
      mAutoFind = true;
    }
    else if ( rotationObject == t )
    {
      mAutoFind = true;
    }
    mRotation = rotationObject;
  }

  void OnPress ( bool pressed )
  {
    if ( mAutoFind && mRotation != rotationObject )
    {
      mRotation = rotationObject;
      mAutoFind = false;
    }

    if ( rotationObject && enabled && NGUITools.GetActive ( gameObject ) )
    {
      rotationObject.Press ( pressed );

      if ( !pressed && mAutoFind )
      {
        rotationObject = NGUITools.FindInParents<DragRotationObject> ( mTrans );
        mRotation = rotationObject;
      }
    }
  }

  void OnDrag ( Vector2 delta )
  {
    if ( rotationObject && NGUITools.GetActive ( this ) )
      rotationObject.Drag ();
  }
}
