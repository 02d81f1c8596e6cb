/*
 * Drives a two-step tutorial guide. The first click on the guide swaps in drag-to-cast hint text
 * and shows the finger and arrow markers, and a second click marks the tutorial finished and hides
 * the guide. ReviveOn shows the plot object.
 */
using UnityEngine;

public class UiPlotManager : MonoBehaviour
{
	public GameObject UiPlotGameObject;
	public GameManager GameManager;
	public UiReviveManager UiReviveManager;
	public GameObject EnegerFlash;
	public GameObject guide;
	public UILabel tips;
	public UILabel close;
	public GameObject shouzhi;
	public GameObject jiantou;
	public GameObject tishi1;
	public GameObject tishi2;
	private GameObject currselect;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void Awake()
	{
		UIEventListener.Get(guide).onClick=OnGuideClick;
	}
	protected void OnGuideClick(GameObject ob)
	{
		// currselect starts null, so the first click always takes this branch.
		if(currselect!=ob)
		{
			currselect=ob;
			tips.text="拖动头像放技能把敌人打趴";
			close.text="点击关闭";
			tishi1.SetActive(false);
			tishi2.SetActive(true);
			jiantou.SetActive(true);
			shouzhi.SetActive(true);
		}
		else
		{
			GameManager.XinShouFinish=true;
			guide.SetActive(false);
		}
	}
	public void ReviveOn()
	{
		UiPlotGameObject.SetActive(true);
	}

}
