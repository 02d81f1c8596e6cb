/*
 * Runs a roaming Spine character. Setup adopts a hero object as a child, adds a shadow, places it
 * at random and starts RandomMove, an endless loop of idling a few seconds and then walking to a
 * random point. SkillShow halts the loop and queues a Skill animation. When Skill ends, the
 * Complete handler subscribed in SetInfo restores Idle and restarts the loop.
 */
using UnityEngine;
using System.Collections;
using Spine;

public class AiControl : MonoBehaviour
{

	private float _xmax;
	private float _ymin;
	private float _ymax;
	private float _zmin;
	private float _zmax;
	private float _uiMoveSpeed;
	public SkeletonAnimation SkeletonAnimation;
	public GameObject Shdow;

    /// <summary>
    /// SetInfo must run first because it assigns SkeletonAnimation, which RandomMove and Complete
    /// both use.
    /// </summary>
    public void Setup(GameObject hero)
    {
        SetInfo(hero);
        GetData();
        SetShadow();
        SetStartPosition();
        StartCoroutine(RandomMove());
    }

    private void GetData()
    {
     
    }

    private void SetShadow()
    {
        Shdow = (GameObject)Instantiate(Resources.Load("Shadow"));
        Shdow.transform.parent = transform;
        Shdow.transform.localPosition = new Vector3(0, 0, 0.2f);
    }

    private void SetStartPosition()
    {
        // Integer Range excludes the upper bound, so x is 0 to 59.
        var x = Random.Range(0, 60);
        var z = Random.Range(_zmin, _zmax);
        // y slides linearly with depth, from _ymin at z = 0 to zero at z = _zmax; e.g. _zmax 10, z
        // 5 and _ymin -2 give y = -1.
        var y = (1 - z / _zmax) * _ymin;
        transform.position = new Vector3(x, y, z);
    }

    IEnumerator RandomMove()
    {

        while (true)
        {

            var timeWait = Random.Range(4, 8);
            yield return new WaitForSeconds(timeWait);

            SkeletonAnimation.state.SetAnimation(0, "Walk", true);
            Vector3 newPosition = GetNewPosition();
            while (true)
            {
                // MoveTowards never overshoots, so the distance check below is reached once the
                // target is hit.
                transform.position = Vector3.MoveTowards(transform.position, newPosition, _uiMoveSpeed * Time.deltaTime);
                float distance = (transform.position - newPosition).magnitude;
                if (distance < 0.1f)
                {
                    SkeletonAnimation.state.SetAnimation(0, "Idle", true);
                    break;
                }
                yield return null;
            }
        }
    }

    Vector3 GetNewPosition()
    {
        var x = Random.Range(20, 50);
      
        var z = Random.Range(_zmin, _zmax);
        var y = (1 - z / _zmax) * _ymin;
        var num = Random.Range(1, 3);
        // num is 1 or 2, so direction is -1 or +1. The sprite faces that way through the sign of
        // localScale.x.
        var direction = Mathf.Pow(-1, num);
        if (direction < 0)
        {
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
        }
        else
        {
           
            if (transform.localScale.x < 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
        }
        var newx = transform.position.x + direction * x;
        // e.g. x 50 moving right by 30 gives 80, which is clamped to 60.
        newx = Mathf.Clamp(newx, -20, 60);
        var newPosition = new Vector3(newx, y, z);
        return newPosition;
    }

    public void SkillShow()
    {
        // This also stops RandomMove, even mid-walk, leaving the character in place.
        StopAllCoroutines();
        SkeletonAnimation.state.AddAnimation(0, "Skill", false,0);

    }

    void Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        // Complete fires for every finished or looped animation, Idle and Walk included; only the
        // end of Skill resumes roaming.
        if (SkeletonAnimation.AnimationName != "Skill")
            return;
		SkeletonAnimation.state.SetAnimation(0, "Idle", true);
        SkeletonAnimation.skeleton.SetSlotsToSetupPose();
        StartCoroutine(RandomMove());
    }
    private void SetInfo(GameObject hero)
    {
        hero.transform.parent = transform;
        hero.layer = 15;
        SkeletonAnimation = hero.GetComponent<SkeletonAnimation>();
        SkeletonAnimation.state.SetAnimation(0, "Idle", true);
		SkeletonAnimation.skeleton.SetSlotsToSetupPose();
        SkeletonAnimation.state.Complete += Complete;
    }

    private void OnBecameInvisible()
    {
        SkeletonAnimation.enabled = false;
    }

    private void OnBecameVisible()
    {
        SkeletonAnimation.enabled = true;
    }
}
