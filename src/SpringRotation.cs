/*
 * Eases a transform's local rotation toward a target Euler angle each frame with
 * NGUIMath.SpringLerp. Once the z difference is within a small threshold it snaps to the target,
 * disables itself and calls onFinished. Begin reuses or adds the component, sets target and
 * strength, and clears onFinished, so callers assign onFinished after Begin.
 */
using UnityEngine;

public class SpringRotation : MonoBehaviour
{
  public delegate void OnFinished ();

  public static SpringRotation current;
  public Vector3 target;
  public float strength = 10f;
  public bool ignoreTimeScale;
  public OnFinished onFinished;

  Transform mTrans;
  float mThreshold;

  public Quaternion value
  {
    get
    {
      return mTrans.localRotation;
    }
    set
    {
      mTrans.localRotation = value;
    }
  }

  void Start ()
  {
    mTrans = transform;
  }

  void Update ()
  {
    Quaternion targetQ = Quaternion.Euler ( target );
    float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
    Vector3 currentEulerAngle = mTrans.localEulerAngles;

    // The threshold is set on the first update after enabling, as 0.00001 of the starting z gap; a
    // 30 degree gap gives 0.0003.
    if ( mThreshold == 0f )
      mThreshold = Mathf.Abs ( target.z - value.eulerAngles.z) * 0.00001f;
    Quaternion currentQ = NGUIMath.SpringLerp ( mTrans.localRotation, targetQ, strength, delta );
    value = currentQ;

    //检查与目标相差值是否一致，则跳到目标角度
    if ( mThreshold >= Mathf.Abs ( Mathf.DeltaAngle ( currentQ.eulerAngles.z, target.z ) ) )
    {
      value = targetQ;
      enabled = false;
      if ( onFinished != null ) {
        onFinished ();
      }
      
    }
  }

  static public SpringRotation Begin ( GameObject go, Vector3 target, float strength )
  {
    SpringRotation sp = go.GetComponent<SpringRotation> ();
    if ( sp == null )
      sp = go.AddComponent<SpringRotation> ();

    sp.target = target;
    sp.strength = strength;
    sp.onFinished = null;

    // mThreshold is reset only when the component is disabled, so retargeting a running spring
    // keeps its current threshold.
    if ( !sp.enabled )
    {
      sp.mThreshold = 0f;
      sp.enabled = true;
    }

    return sp;
  }
}
