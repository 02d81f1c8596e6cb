/*
 * When B is set at Start, sets every child's HeroManager to Win, except the last child, which the
 * loop stops before.
 */
using UnityEngine;

public class AnimationShow : MonoBehaviour {

    public bool B;
	// Use this for initialization
	void Start () {
        if (B)
        {
            Go();
        }
	}
    void Go()
    {
        for (int i = 0; i<transform.childCount-1; i++)
        {
            transform.GetChild(i).GetComponent<HeroManager>().State = HeroManager.MyState.Win;
        }
    }
}
