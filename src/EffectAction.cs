/*
 * Runs a per-frame motion chosen once in Awake from MyActionType. Only RotationAround is wired: it
 * orbits this object about the world up axis through Transform's position, at Speed degrees per
 * second. Any other type leaves _actionFun null, so Update does nothing, and changing the type
 * after Awake has no effect.
 */
using UnityEngine;

public class EffectAction : MonoBehaviour
{
    private delegate void ActionFun();
    public GameObject GameObject;
    public Transform Transform;
    public Vector3 Position;
    public ActionType MyActionType;
    public float Speed;

    private Transform _myTransform;
    private ActionFun _actionFun;

    public enum ActionType
    {
        Rotation, RotationAround, EulerAngles, Position,
    }

    void Awake()
    {
        _myTransform = transform;

        switch (MyActionType)
        {
            case ActionType.RotationAround:
                _actionFun = RotationAroundThis;
                break;
        }
    }

    void RotationAroundThis()
    {
        _myTransform.RotateAround(Transform.position, Vector3.up, Speed * Time.deltaTime);
    }

    void Update()
    {
        if (_actionFun != null)
        {
            _actionFun();
        }
    }
}
