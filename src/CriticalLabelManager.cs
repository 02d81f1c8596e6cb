/*
 * Shows a pooled critical-hit label above a hero. SetPos places and shrinks it, and the sprite is
 * picked for a normal or a skill critical. LeanTween then punch-scales it, and on completion a
 * coroutine waits 0.1 seconds, fades the alpha from 1 to 0 along the Disappear curve and keeps
 * moving the label upward. When the fade finishes, DestroySelf restores the alpha and returns the
 * object to the "CriLabel" pool. Awake must run before either Go method, because they use the
 * cached transform and GameObject.
 */
using UnityEngine;
using System.Collections;

public class CriticalLabelManager : MonoBehaviour {

    public UISprite UiSprite;
    public float TimePunch;    
    public float TimeDisapper;
    public float SpeedRise;
    public Vector3 PunchScaleCri;
    public AnimationCurve Disappear;

    private Transform mTransform;
    private GameObject mGameObject;
	// Use this for initialization
	void Awake () {
        mTransform = transform;
        mGameObject = gameObject;
	}

    public void GoCritical(HeroManager target)
    { 
        SetPos(target);
        UiSprite.spriteName = "普通暴击";
        GoAni();
    }
    public void GoCriticalSkill(HeroManager target)
    {
        SetPos(target);
        UiSprite.spriteName = "技能暴击";
        GoAni();
    }
    void SetPos(HeroManager target)
    {
        // The scale is reset on every use because the punch tween leaves a pooled instance at
        // PunchScaleCri.
        mTransform.localScale = new Vector3(0.045f, 0.045f, 1);
        mTransform.position = target.Transform.position + new Vector3(-1.37f, 7.5f, 0);
    }
    void GoAni()
    { 
        LeanTween.scale(mGameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }
    void FRise()
    {
        StartCoroutine( Rise());
    }
    IEnumerator Rise()
    { 
        yield return new WaitForSeconds(0.10f);
        // LeanTween calls AValue with values from 1 to 0 shaped by Disappear, then calls
        // DestroySelf on this object by name.
        LeanTween.value(mGameObject, "AValue", 1f, 0f, TimeDisapper, new object[] { "ease", Disappear, "onCompleteTarget", mGameObject, "onComplete", "DestroySelf" });
        // This loop has no exit, so the label keeps rising every frame for as long as the
        // coroutine runs.
        while (true)
        {
            mTransform.Translate(0, SpeedRise * Time.deltaTime, 0);
            yield return null;
        }
    }
    void AValue(float v)
    {
        UiSprite.alpha = v;
    }
    void DestroySelf()
    {
        // The alpha is restored before unspawning, so the next spawn starts fully visible.
        Reset();
        Breed.Instance().Get("CriLabel").Unspawn(mGameObject);
    }
    void Reset()
    {
        UiSprite.alpha = 1;
    }
}
