/*
 * OpenTreasure plays "B" once and then loops "C", and disables the collider so the chest cannot be
 * opened again. If a ring object is assigned, it appears after one second.
 */
using UnityEngine;

public class TreasureControl : MonoBehaviour
{
	public BoxCollider BoxCollider;
	public SkeletonAnimation SekleSkeletonAnimation;
	public GameObject Guangquan;

	public void OpenTreasure()
	{
		SekleSkeletonAnimation.skeleton.SetSlotsToSetupPose();
		SekleSkeletonAnimation.state.SetAnimation(0,"B",false);
		SekleSkeletonAnimation.state.AddAnimation(0,"C",true,1.0f);
		BoxCollider.enabled = false;
		if (Guangquan != null)
		{
			Invoke("ShowGuangquan",1f);
		}
	}

	void ShowGuangquan()
	{
    	Guangquan.SetActive(true);	
	}
}
