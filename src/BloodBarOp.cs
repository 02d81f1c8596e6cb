/*
 * Shows a floating health bar above a hero after it takes damage. Setup links the bar to the
 * hero's transform and role data, then hides it. Each BarChange moves the bar above the hero,
 * restarts the follow and fade coroutines, and updates the seat's anger value. It then tweens the
 * fill from the last shown fraction to the current one, and CheckDie hides the bar once HP reaches
 * zero. The bar fades out one second after the latest change and stops following when the hero
 * dies.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodBarOp : MonoBehaviour {
    public RoleData RoleData;
    public UISeat MyUiSeat;
    public UISlider UiSlider;
    public Transform MyHeroTransform;
    public HeroManager Myhero;
    public UISprite FrontUiSlider;
    public UISprite BackUiSlider;
    public UISprite UiHpSprite;
    public TweenAlpha MyTweenAlpha;
    private int _count;

	public Transform Transform;
	public GameObject GameObject;

	/// <summary>
	/// Holds the fraction shown after the last tween, which becomes the start of the next one; it
	/// begins at 1 for full health.
	/// </summary>
	private float c=1;// 保留的初始值 怪物创造时初始值为1
	private float s=0.999f;// 每次扣除血量后间接  随 RoleData.Hp的速度变化而变化

    void Awake() {
		GameObject=this.gameObject;
		Transform=transform;
		DoExcludeList();
    }

	void DoExcludeList(){
		// Hero ids for which SetAngerBar skips the seat's anger update; this replaces the list
		// built by the field initializer.
		ExcludeList=new List<string>(){
			"40125",
			"40126",
			"40127",
			"40128",
			"40129",
			"40130",
			"40131",
			"40132",
			"40133",
		};
	}

    public void Setup(RoleData roleData, HeroManager hero) {
        MyHeroTransform = hero.Transform;
        Myhero = hero;
        RoleData = roleData;
        if (roleData != null)
        {
            UiHpSprite = roleData.UiHpBloodBar;
        }
		// The bar stays hidden until the first BarChange.
		this.gameObject.SetActive(false);
    }
	
	public void BarChange(){
		
		transform.position=MyHeroTransform.position+new Vector3(0,6.5f,0);
		this.gameObject.SetActive(true);
		// SetActive(true) fires OnEnable, which starts a Follow; stopping all coroutines right
		// after drops that one and any earlier Follow or Disappear, so exactly one of each runs
		// afterwards.
		StopAllCoroutines();
        LeanTween.cancel(this.gameObject);
		StartCoroutine(Follow());
		StartCoroutine(Disappear());
		SetAngerBar();
		
		// The float casts avoid integer division. Example: 300 of 1000 HP gives 0.3, so a bar last
		// at 1 tweens from 1 to 0.3 over 0.3 seconds, and the next hit down to 200 tweens from 0.3
		// to 0.2.
		s=(float)RoleData.Hp_Current/(float)RoleData.Hp_Max;

        // LeanTween calls BarValue by name on each step and CheckDie on this object when done; the
        // cancel above keeps two tweens from writing the bar at once.
        LeanTween.value(this.gameObject,"BarValue",c,s,0.3f,new object[]{"ease",LeanTweenType.linear,"onCompleteTarget",this.gameObject,"onComplete","CheckDie"});
		c=s;
	}
	
	public void BarDisappear(){
        LeanTween.cancel(this.gameObject);
        StopAllCoroutines();
        this.gameObject.SetActive(false);
	}

    public void BarRemove() {
        if (this.gameObject.activeSelf) {
            LeanTween.cancel(this.gameObject);
            UiHpSprite.fillAmount = 0;
		}
        this.gameObject.SetActive(false);
    }

    void BarValue(float val){
        UiSlider.value = val;
        if(UiHpSprite!=null){
            UiHpSprite.fillAmount=val;
        }
    }

    IEnumerator Disappear(){
        MyTweenAlpha.ResetToBeginning();
        MyTweenAlpha.enabled=false;
        // Each BarChange restarts this coroutine, so the fade begins one second after the latest
        // hit.
        yield return new WaitForSeconds(1.0f);
        //伪消失
        TweenAlpha.Begin(this.gameObject, 1f, 0).steeperCurves = true;
    }

    void SetAngerBar(){
        if(MyUiSeat && !ExcludeList.Contains(RoleData.HeroId)){
            MyUiSeat.SetAngryValue();
        }
    }
    List<string> ExcludeList=new List<string>();

    public void DisappearFinish(){
        StopAllCoroutines();
        this.gameObject.SetActive(false);
    }
    
    void CheckDie(){
        if(RoleData.Hp_Current<=0){
            LeanTween.cancel(this.gameObject);
            StopAllCoroutines();
            if(UiHpSprite != null){
                UiHpSprite.fillAmount=0;
            }
            this.gameObject.SetActive(false);
        }
    }

	void OnEnable() {
        StartCoroutine(Follow());
	}

    void OnDisable() {
        
    }

    private IEnumerator Follow()
    {
        // A bar with no hero transform never follows.
        if (!MyHeroTransform) yield break;
        while (true)
        {
            yield return null;
            if (SkillTool.CheckHeroDie(Myhero))
            {
                yield break;
            }
            Transform.position = MyHeroTransform.position + new Vector3(0, 6.5f, 0);
        }
    }
}
