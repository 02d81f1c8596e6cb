/*
 * AnimationGo plays the Spine animation "feima" once. The Complete handler, subscribed in Start,
 * then switches to "feima2" and loops it.
 */
using UnityEngine;

public class QiangDiChuXian : MonoBehaviour
{

    public SkeletonAnimation SkeletonAnimation;

    void Start()
    {
        SkeletonAnimation.state.Complete += Complete;
    }
    public void AnimationGo()
    {
        SkeletonAnimation.loop = false;
        SkeletonAnimation.AnimationName = "feima";
    }

    public void Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        // Any completion while another animation is set leaves that animation unchanged.
        if (SkeletonAnimation.AnimationName == "feima")
        {
            SkeletonAnimation.AnimationName = "feima2";
            SkeletonAnimation.loop = true;
        }
    }
}
