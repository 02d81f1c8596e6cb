/*
 * Drives automatic skill use for non-player heroes. SkillCountGo starts a coroutine that ticks a
 * counter once per second and, when the counter reaches the skill cooldown, switches the hero to
 * the Skill state. One second later the count restarts, and the boss skill is also set when a boss
 * exists. Heroes with a passive skill and objects tagged Player never start counting. AiCdUp and
 * AiCdDown shift the counter by a percentage of the cooldown and, in boss mode, pass the change to
 * the boss plot manager.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class HeroAiManager : MonoBehaviour
{
    public HeroManager HeroManager;
    public RoleData RoleData;
    public SkillManager SkillManager;
    //技能释放所需时间
    public int SkillCD;

    public int SkillCdCount;
    //被动技能
    public bool IsBeiDongSkill;

    public GameObject GameObject;

    // Use this for initialization
    private void Awake()
    {
        GameObject = gameObject;
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
        SkillManager = GetComponent<SkillManager>();
    }


    public void Setup()
    {
        // Only the value 1 marks a passive skill, and nothing here clears the flag again.
        if (RoleData.IsBeiDongSkill == 1)
        {
            IsBeiDongSkill = true;
        }
    }


    public void SkillCountGo()
    {
        if (IsBeiDongSkill)
        {
            return;
        }

        //玩家的英雄就要手动释放技能了
        if (GameObject.CompareTag("Player"))
        {
            return;
        }

        SkillCD = RoleData.SkillCD_Use;
        SkillCdCount = 0;
        // Stopping first keeps a single counting loop running when the delayed restart calls this
        // again.
        StopAllCoroutines();
        StartCoroutine(SkillCount());
    }

    IEnumerator SkillCount()
    {

        yield return new WaitForSeconds(2);

        while (true)
        {

            yield return new WaitForSeconds(1);

            // While animation time is paused, a tick neither counts nor checks for death or game
            // over.
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }

            if (HeroManager.State == HeroManager.MyState.Die || HeroManager.GameManager.GameOver)
            {
                yield break;
            }

            SkillCdCount++;

            if (SkillCdCount >= SkillCD)
            {
                if (TryUseSkill())
                {
                    UseSkill();
                    yield break;
                }
            }
        }
    }


    bool TryUseSkill()
    {
        if (!DataSource.AnimationTimeNor)
        {
            return false;
        }

        // Refuses to cast while the skeleton plays at 0.2 speed or slower in either direction.
        if (!(Math.Abs(HeroManager.MySkeletonAnimation.timeScale) > 0.2f))
        {
            return false;
        }

        return true;
    }


    void UseSkill()
    {
        if (HeroManager.State == HeroManager.MyState.Die)
        {
            return;
        }

        HeroManager.State = HeroManager.MyState.Skill;

        Reset();
        Invoke("Wati_SkillCountAgain", 1);
    }


    private void Reset()
    {
        SkillCdCount = 0;
    }


    private void Wati_SkillCountAgain()
    {
        if (HeroManager.State == HeroManager.MyState.Die)
        {
            return;
        }

        if (DataSource.Boss != null)
        {
            HeroManager.GameManager.SetBossSkill();
        }

        SkillCountGo();
    }


    public void AiCdUp(int point)
    {
        float per = point * 0.01f;
        float plus = SkillCD * per;
        // For example, with SkillCD 10 and point 25, plus is 2.5 and truncates to 2, so two
        // seconds of cooldown are skipped.
        SkillCdCount += (int) plus;
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            HeroManager.GameManager.PlotManagerBoss.SkillCdUpSpeed(point);
        }
    }


    public void AiCdDown(int point)
    {
        float per = point * 0.01f;
        float plus = SkillCD * per;
        SkillCdCount -= (int) plus;
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            HeroManager.GameManager.PlotManagerBoss.SkillCdDelay(point);
        }
    }
}
