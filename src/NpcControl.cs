/*
 * Stops updating the Spine animation while this object is off-screen and resumes it once it
 * becomes visible.
 */
using UnityEngine;
using Spine;

public class NpcControl : MonoBehaviour
{

	public SkeletonAnimation SkeletonAnimation;


    private void OnBecameInvisible()
    {
        SkeletonAnimation.enabled = false;
    }

    private void OnBecameVisible()
    {
        SkeletonAnimation.enabled = true;
    }
}
