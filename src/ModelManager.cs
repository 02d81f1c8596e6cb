/*
 * Exposes the SkeletonAnimation's timeScale as TimeScale. Setup must run first, because until then
 * the backing reference is null and any TimeScale access throws.
 */
using UnityEngine;

public class ModelManager : MonoBehaviour {

    public GameObject Hero;
    public HeroManager HeroManager;
    private SkeletonAnimation _skeletonAnimation;
    public float TimeScale {
        get {
            return _skeletonAnimation.timeScale;
        }
        set {
            _skeletonAnimation.timeScale = value;
        }
    }
    public void Setup() {
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
        TimeScale = _skeletonAnimation.timeScale;
    }
}
