/*
 * Plays a one-shot card-drop effect at a stored target's position. The card punches in scale while
 * tweening sideways and upward, waits 0.6 seconds, then rises further while its sprite fades from
 * 1 to 0, and a second later the star, sprite and smoke are hidden. Setup must run before
 * Animation, because Animation reads the stored target. The object is not destroyed, and OnEnable
 * restores full alpha for the next use.
 */
using UnityEngine;

public class DropCard : MonoBehaviour
{
    public GameObject Card;
    public GameObject Smoke;
    public GameObject Star;
    public UISprite UISprite;

    private float _y;

    private GameObject _target;

    public AnimationCurve AnimationCurve;
    public AnimationCurve AnimationCurveX;

    public void Setup(GameObject target)
    {
        _target = target;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (UISprite != null)
        {
            UISprite.alpha = 1f;
        }
    }

    public void Animation()
    {
        transform.position = _target.transform.position;
        gameObject.SetActive(true);
        Smoke.SetActive(true);
        UISprite.enabled = true;
        // _y is kept so Disappear can continue the climb 2 units above where the first rise ended.
        // For example, a card at local y 0 rises to 1.6 and then to 3.6.
        _y = Card.transform.localPosition.y + 1.6f;
        LeanTween.scale(Card,new Vector3(0.007f,0.007f,1f),1f).setEase(LeanTweenType.punch);
        LeanTween.moveLocalX(Card, 6f, 0.7f).setEase(AnimationCurveX);
        LeanTween.moveLocalY(Card, _y, 1.2f).setEase(AnimationCurve).setOnComplete(Effect);
    }

    void Effect()
    {
        Invoke("Disappear", 0.6f);
    }

    void Disappear()
    {
        Star.SetActive(true);
        LeanTween.moveLocalY(Card, _y + 2f, 2.5f).setOnComplete(Finish);

        // LeanTween calls Value by name with the tweened number each frame, so renaming Value
        // breaks the fade.
        LeanTween.value(gameObject, "Value",1f, 0f, 2.5f);
    }

    void Value(float t)
    {
        UISprite.alpha = t;
    }

    void Finish()
    {
        Invoke("DestroySelf",1f);
    }

    void DestroySelf()
    {
        Star.SetActive(false);
        UISprite.enabled = false;
        Smoke.SetActive(false);
    }
}
