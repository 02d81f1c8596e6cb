/*
 * Drives one pooled skill effect, which is either played in place or thrown at a target. EffectGo
 * plays "go" with its sound and can return itself to the pool after 2.5 seconds. EffectShot arms
 * the effect, enabling its collider, and a coroutine moves it toward a point 2 units above the
 * target. Whichever comes first, trigger contact with the target or arrival within 0.2, disarms it
 * and reports the hit to the source's SkillManager, so each shot reports one hit. Arrival then
 * plays "boom" and returns the effect to the pool named MyPoolName after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectItem : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;
    public EffectAction EffectAction;
    public HeroManager SourceObj;
    public HeroManager Target;
    public AudioPlotOp AudioPlotOp;
    public string MyPoolName;

    private bool _isShotEf;

    public static int ShotAllNum;
    public static int ShotCurrentNum;

    void Awake()
    {
        SkeletonAnimation = GetComponent<SkeletonAnimation>();
        EffectAction = GetComponent<EffectAction>();
        // Awake runs once per instance, so a pooled instance keeps a single added AudioPlotOp
        // across spawns.
        AudioPlotOp = gameObject.AddComponent<AudioPlotOp>();
    }

    /// <summary>
    /// Setting the flag also toggles the collider, so trigger contacts only register while the shot
    /// is armed. With no collider, only the flag changes.
    /// </summary>
    public bool IsShotEf
    {
        get
        {
            return _isShotEf;
        }

        set
        {
            _isShotEf = value;
            if (collider == null)
            {
                return;
            }
            
            if(_isShotEf)
            {
                collider.enabled = true;
            }
            else
            {
                collider.enabled = false;
            }
        }
    }

    /// <summary>
    /// 这对投掷型Action
    /// </summary>
    void OnTriggerEnter(Collider target)
    {
        // The hit object's HeroManager is compared with Target, so passing through other units
        // does nothing. Disarming before reporting stops Fly from reporting the same hit on
        // arrival.
        if (_isShotEf && target.GetComponent<HeroManager>() == Target)
        {
            IsShotEf = false;
            SkillManager mySkillManager = SourceObj.GetComponent<SkillManager>();
            List<HeroManager> hitEmemyList = new List<HeroManager>{target.GetComponent<HeroManager>()};
            mySkillManager.MySkillHit(hitEmemyList);
            if (AudioPlotOp != null)
            {
                if (SourceObj != null)
                {
                    AudioPlotOp.Setup(SourceObj.RoleData);
                }
                AudioPlotOp.Go_SkillPlotSfx();
            }
        }
    }

    void OnDisable()
    {
        // Disarming and clearing the animation name leave the pooled instance inert until its next
        // EffectGo or EffectShot.
        IsShotEf = false;
        if (SkeletonAnimation != null)
        {
            SkeletonAnimation.AnimationName = null;
        }
    }

    /// <summary>
    /// 这对前景播放型
    /// </summary>

    public void EffectGo(HeroManager source = null, bool needDestroy = false, HeroManager target = null)
    {

        SourceObj = source;
        if (SourceObj != null)
        {
            AudioPlotOp.Setup(SourceObj.RoleData);
        }
        Target = target;
        if (SkeletonAnimation != null)
        {
            SkeletonAnimation.state.SetAnimation(0, "go", false);
            if (AudioPlotOp != null)
            {
                AudioPlotOp.Go_SkillPlotSfx();
            }
        }

        if (needDestroy)
        {
            // MyPoolName must name the pool this instance was spawned from, or Unspawn goes to the
            // wrong pool.
            Invoke("DestorySelf", 2.5f);
        }
    }

    private void DestorySelf()
    {
        Breed.Instance().Get(MyPoolName).Unspawn(gameObject);
    }

    /// <summary>
    /// 这对投掷型Action
    /// </summary>
    public void EffectShot(HeroManager source = null, bool needDestroy = false, HeroManager target = null)
    {
        // Without a target nothing is armed and no coroutine starts, because Fly reads Target
        // every frame.
        if (target == null)
        {
            return;
        }

        SourceObj = source;
        Target = target;

        IsShotEf = true;

        SkeletonAnimation.state.SetAnimation(0, "go", false);

        StartCoroutine(Fly());
    }

    IEnumerator Fly()
    {
        while (true)
        {
            // MoveTowards never overshoots, so the distance reaches the 0.2 threshold instead of
            // oscillating. At 60 fps each step covers about 0.83 units.
            transform.position = Vector3.MoveTowards(
                transform.position, Target.transform.position + new Vector3(0, 2f, 0), 50f * Time.deltaTime);

            float dis = (transform.position - (Target.transform.position + new Vector3(0, 2f, 0))).magnitude;

            if (dis < 0.2f)
            {
                transform.localEulerAngles = Vector3.zero;
                SkeletonAnimation.state.SetAnimation(0, "boom", false);
                SkeletonAnimation.skeleton.SetSlotsToSetupPose();
                // This hit runs only if no trigger hit in OnTriggerEnter has already disarmed the
                // shot.
                if (_isShotEf)
                {
                    IsShotEf = false;
                    SourceObj.gameObject.GetComponent<SkillManager>().MySkillHit(Target);
                }
                // The one-second wait lets the boom animation play before the instance goes back
                // to the pool.
                yield return new WaitForSeconds(1f);
                IsShotEf = false;
                Breed.Instance().Get(MyPoolName).Unspawn(gameObject);
                yield break;
            }

            yield return null;
        }
    }
 
}
