/*
 * Plays the main menu's opening motion. Start calls Go at once, which enables the TweenPosition on
 * DiZuo. StartAnimation shows the input-blocking box and the smoke, shakes this object, and then
 * also ends in Go. The ItemAnimationGo coroutine rotates each menu item in turn and shows its
 * matching label. Every finished rotation hides the blocking box and turns on the item colliders
 * so the items can be clicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuAnimation : MonoBehaviour
{
    public GameObject SmokeStart;
	public AnimationCurve ItemRoCurve;
	public GameObject RoteIner;
	public GameObject DiZuo;
	public List<GameObject> Itemlist;
	public List<Vector3> ItemsPosList;
	public List<float> ItemsStr;
	public List<float> ItemRoValue;
	public GameObject Guide;
	public GameObject Menu_go;
	public GameObject IgnoreBox_go;

    private void Start()
    {
		Go ();
    }
    private void OnEnable()
    {

    }
    void StartAnimation()
    {
        IgnoreBox_go.SetActive(true);
        // The shake target is 8 units right of the current local X. Ping-pong with a loop count of
        // 5 swings between the two points, 0.07 s per leg, after a 0.3 s delay.
        float LocalX = transform.localPosition.x + 8f;
        SmokeStart.SetActive(true);
        LeanTween.moveLocalX(gameObject, LocalX, 0.07f).setDelay(0.3f).setLoopCount(5).setLoopType(LeanTweenType.pingPong).setOnComplete(Go);
    }

	void Go()
	{
		DiZuo.GetComponent<TweenPosition>().enabled = true;
	}

    void StartRoteOut()
    {
    }
    void OnFinishRoOut()
    {
    }

    /// <summary>
    /// ItemRoValue needs at least as many entries as Itemlist. Menu_go needs children named Label0
    /// to Label(n-1), or FindChild returns null and the .gameObject access throws.
    /// </summary>
    IEnumerator ItemAnimationGo()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < Itemlist.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);

			LeanTween.rotateZ(Itemlist[i], ItemRoValue[i],1.5f).setEase(ItemRoCurve).setOnComplete(OnFinishMoveAnim);
            Menu_go.transform.FindChild("Label" + i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs on each item's completion. The first one already frees input for every item; later
    /// calls set the same state again.
    /// </summary>
    void OnFinishMoveAnim()
    {
        IgnoreBox_go.SetActive(false);
        foreach (var item in Itemlist)
        {
            item.GetComponent<BoxCollider>().enabled = true; 
        }
    }


    void Value(float val)
    {
    }

    IEnumerator OnValue()
    {
        yield return new WaitForSeconds(4);
    }

    /// <summary>
    /// Waits 1.1 s, then shows the child named "Label" of item nIndex, so that item must have such
    /// a child.
    /// </summary>
    IEnumerator OnFinishItemRo(int nIndex)
    {
        GameObject ob = Itemlist[nIndex];
        yield return new WaitForSeconds(1.1f);
        ob.transform.FindChild("Label").gameObject.SetActive(true);
    }

    /// <summary>
    /// NGUI's SpringPosition.Begin springs ob toward pos with the strength strang.
    /// </summary>
    void ItemGo(GameObject ob,Vector3 pos,float strang)
    {
        SpringPosition.Begin(ob, pos,strang);
    }

}
