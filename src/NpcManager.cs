/*
 * Switches an NPC between two Spine skeleton objects, Normal and Angry, activating one and hiding
 * the other. Each click flips b; since b starts false, the first click plays Normal.
 */
using UnityEngine;

public class NpcManager : MonoBehaviour {

    public GameObject Normal;
    public GameObject Angry;

    bool b;
    public void PlayNormal()
    {
        Angry.SetActive(false);
        Normal.SetActive(true);
        Normal.GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
		//随机播放
		switch (Random.Range(0,2))
		{
		// The integer Random.Range(0, 2) excludes 2, so only 0 or 1 comes out, choosing "go1" or
		// "go2". Slots are reset to the setup pose first.
		case 0:
			Normal.GetComponent<SkeletonAnimation>().AnimationName = "go1";
			break;
		case 1:
			Normal.GetComponent<SkeletonAnimation>().AnimationName = "go2";
			break;
		}

    }

    public void PlayAngry()
    {
        Normal.SetActive(false);
        Angry.SetActive(true);
        Angry.GetComponent<SkeletonAnimation>().AnimationName  = "go";
    }

    void OnClick()
    {
        // The clicks alternate Normal, Angry, Normal and so on.
        b = !b;
        if (b)
        {
            PlayNormal();
        }
        else
        {
            PlayAngry();
        }
    }
}
