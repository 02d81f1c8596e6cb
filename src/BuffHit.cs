/*
 * Plays a pooled particle effect for a hit or buff and later returns the object to its Breed pool.
 * GoHit_Ice, GoHit_HpRecover and GoDeath schedule a named DestroySefl_ method with Invoke. The
 * other entry points start Follow, which keeps the effect beside a hero every frame until the hero
 * dies or the duration passes, then unspawns through DestorySomeBuff. Awake must run first, since
 * every method relies on the cached GameObject, Transform and ParticleSystem fields.
 */
using System.Collections;
using UnityEngine;

public class BuffHit : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; this is the instance handed to Unspawn, so it must be the object this
    /// component sits on.
    /// </summary>
    public GameObject GameObject;
    public Transform Transform;
    public ParticleSystem ParticleSystem;

    private void Awake()
    {
        GameObject = gameObject;
        Transform = transform;
        ParticleSystem = GetComponent<ParticleSystem>();
    }

    public void GoHit_Ice()
    {
        // Play(true) also starts particle systems on child objects, so multi-part effects play as
        // one.
        ParticleSystem.Play(true);
        // Invoke finds the method by its name string, so renaming DestroySefl_Ice breaks this; the
        // object returns to the IceHit pool 2 seconds after playing.
        Invoke("DestroySefl_Ice", 2f);
    }

    //火炎特效
    public void GoHit_Fire(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.Fire, durationTime));
    }

    /// <summary>
    /// Yields before doing any work, so positioning starts on the frame after the call. The timer
    /// adds Time.deltaTime, so durationTime is in seconds: 3 at 60 frames per second ends after
    /// about 180 frames.
    /// </summary>
    private IEnumerator Follow(HeroManager target, BuffType type, int durationTime)
    {
        float timer = 0;

        while (true)
        {
            yield return null;

            // A null or destroyed target skips the frame without advancing the timer, so the
            // effect stays active and is not unspawned while the target remains null.
            if (target == null)
                continue;

            Vector3 pos = target.Transform.position;
            // A hero at (5, 0, 0) puts the effect at (5, 2, -1), two units up and one toward
            // negative z.
            Transform.position = pos + new Vector3(0f, 2f, -1f);

            timer += Time.deltaTime;
            // Either the target's death or the elapsed time ends the loop, and the unspawn sits
            // inside it, so each Follow unspawns once.
            if (SkillTool.CheckHeroDie(target) || timer >= durationTime)
            {
                DestorySomeBuff(type);
                break;
            }
        }
    }

    /// <summary>
    /// Maps a type to the pool name it was spawned from.
    /// </summary>
    private void DestorySomeBuff(BuffType type)
    {
        // Each of the ten enum members has a case, so default is reached only by an out-of-range
        // cast value, which leaves the object active and outside any pool.
        switch (type)
        {
            case BuffType.Fire:
                DestroyBuffEffect("FireHit");
                break;
            case BuffType.Posion:
                DestroyBuffEffect("PoisonHit");
                break;
            case BuffType.Thunder:
                DestroyBuffEffect("ThunderHit");
                break;
            case BuffType.AtkUp:
                DestroyBuffEffect("AtkUp");
                break;
            case BuffType.Death:
                DestroyBuffEffect("Death");
                break;
            case BuffType.AtkSpeed:
                DestroyBuffEffect("AtkSpeed");
                break;
            case BuffType.CurtailDamage:
                DestroyBuffEffect("CurtailDamage");
                break;
            case BuffType.HpCurrent:
                DestroyBuffEffect("HpCurrent");
                break;
            case BuffType.Critical:
                DestroyBuffEffect("Critical");
                break;
            case BuffType.IceBuff:
                DestroyBuffEffect("IceBuff");
                break;
            default:
                break;
        }
    }

    //电击特效
    public void GoHit_Thunder(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.Thunder, durationTime));
    }

    //中毒特效
    public void GoHit_Poison(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.Posion, durationTime));
    }

    //血量回复特效
    public void GoHit_HpRecover()
    {
        ParticleSystem.Play(true);
        Invoke("DestroySefl_HpRecover", 2f);
    }

    //增益buff攻击力提升
    public void GoBuff_AtkUp(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.AtkUp, durationTime));
    }

    //秒杀
    public void GoHpCurrent(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.HpCurrent, durationTime));
    }

    //暴击
    public void GoCritical(HeroManager target, int durationTime) {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.Critical, durationTime));
    }

    //伤害减免
    public void GoCurtailDamage(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.CurtailDamage, durationTime));
    }

    //解冻添加buff
    public void GoIceBuff(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.IceBuff, durationTime));
    }

    //攻击速度提升
    public void GoAtkSpeed(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        StartCoroutine(Follow(target, BuffType.AtkSpeed, durationTime));
    }

    //死亡特效
    public void GoDeath(HeroManager target, int durationTime)
    {
        ParticleSystem.Play(true);
        // Unlike the other target-taking entry points, this one does not track the target; the
        // effect stays where it is and is unspawned after durationTime seconds.
        Invoke("DestroySefl_Death", durationTime);
    }

    private void DestroyBuffEffect(string buffname = null)
    {
        Breed.Instance().Get(buffname).Unspawn(GameObject);
    }

    private void DestroySefl_Ice()
    {
        Breed.Instance().Get("IceHit").Unspawn(GameObject);
    }

    private void DestroySefl_Fire()
    {
        Breed.Instance().Get("FireHit").Unspawn(GameObject);
    }

    private void DestroySefl_Thunder()
    {
        Breed.Instance().Get("ThunderHit").Unspawn(GameObject);
    }

    private void DestroySefl_Poison()
    {
        Breed.Instance().Get("PoisonHit").Unspawn(GameObject);
    }

    private void DestroySefl_HpRecover()
    {
        Breed.Instance().Get("HpRecover").Unspawn(GameObject);
    }

    private void DestroySefl_AtkUp()
    {
        Breed.Instance().Get("AtkUp").Unspawn(GameObject);
    }

    private void DestroySefl_Death()
    {
        DestroyBuffEffect("Death");
    }

    private enum BuffType
    {
        Fire = 0,
        Posion = 1,
        Thunder = 2,
        AtkUp = 3,
        HpCurrent = 4,
        CurtailDamage = 5,
        Death = 6,
        IceBuff = 7,
        AtkSpeed = 8,
        Critical = 9,
    }
}
