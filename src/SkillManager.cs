/*
 * Drives a hero's special skill. Awake caches sibling components. Setup then reads the camera's
 * anchor points, derives the pool name and enemy tag, and preloads the effect prefab into a pool.
 * MakeEffect passes each cast through TrySkillHit, a one-second lockout, and then acts on
 * SkillType: it either calls MySkillHit at once or starts a coroutine that spawns pooled effects
 * and calls MySkillHit after MySkillDelayTime. MySkillHit forwards the targets to
 * DataManager.MySkillBiSha. The coroutines read fields that Setup fills, so Setup has to run
 * before casting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    public RoleData RoleData;
    public DataManager DataManager;
    [HideInInspector]
    public HeroManager HeroManager;
    [HideInInspector]
    public AttackEffectCreator AttackEffectCreator;
    [HideInInspector]
    public MainCameraManager MainCa;


    public enum MySkillType
    {
        /// <summary>
        /// 即时伤害,剧情技能
        /// </summary>
        Immediate,
        /// <summary>
        /// 全屏幕效果
        /// </summary>
        FullScreen,
        /// <summary>
        /// 半屏幕效果
        /// </summary>
        HalfScreen,
        /// <summary>
        /// 单体全中类型
        /// </summary>
        SingleOnceAll,
        /// <summary>
        /// 单列攻击类型
        /// </summary>
        SingleRow,
        /// <summary>
        /// 抛射类的伤害
        /// </summary>
        Shot,
        /// <summary>
        /// 变身技能（召唤）
        /// </summary>
        Transformation,
        /// <summary>
        /// 武器替换
        /// </summary>
        WeaponReplace,
        /// <summary>
        /// 被动技能
        /// </summary>
        PassiveSkill,


    }
    /// <summary>
    /// Selects the branch taken in MakeEffect. Immediate and PassiveSkill both apply the hit at
    /// once, with no effect spawned.
    /// </summary>
    public MySkillType SkillType = MySkillType.Immediate;
    public GameObject PreEffect;
    /// <summary>
    /// Number of effect instances preloaded into the pool. ReLord turns 0 into 1.
    /// </summary>
    public int PreReLordNum;
    /// <summary>
    /// Seconds between spawning the visual effect and applying the hit.
    /// </summary>
    public float MySkillDelayTime;
   
    /// <summary>
    /// WeaponReplace does nothing unless all three of these names are non-empty.
    /// </summary>
    public string WeapSlotName;
    public string WeapNewName;
    public string WeaponOldName;
    public bool ShotIsAll;
    /// <summary>
    /// When false, RowEffct skips spawning a visual and only waits, then hits.
    /// </summary>
    public bool RowEffectIsCreat;
    private Transform _leftPoint;
    private Transform _rightPoint;
    private Transform _MiddlePoint;
    private string _poolName;
    private bool _needSkillSpace;
    private string _partner, _enemy;
    private BreedPool _preEffectPool;


    /// <summary>
    /// These assignments overwrite any references set in the Inspector with components from the
    /// same GameObject.
    /// </summary>
    void Awake()
    {
        RoleData = GetComponent<RoleData>();
        DataManager = GetComponent<DataManager>();
        HeroManager = GetComponent<HeroManager>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
        
    }

    #region 初始化
    public void Setup()
    {

        SetValue();
        ReLord();
    }

    private void SetValue()
    {
        MainCa = Camera.main.GetComponent<MainCameraManager>();

        // The pool is keyed by HeroId, so HeroId 101 gives "E101".
        _poolName = "E" + RoleData.HeroId;
        _leftPoint = MainCa.HalfLeft.transform;
        _rightPoint = MainCa.HalfRight.transform;
        _MiddlePoint = MainCa.FullScreen.transform;
        _partner = gameObject.tag;
        // Any tag other than "Player" is treated as the enemy side, whose opponent tag is
        // "Player".
        _enemy = _partner == "Player" ? "Enemy" : "Player";

    }
    /// <summary>
    /// Without a prefab no pool is created and _preEffectPool stays null. Every effect coroutine
    /// also exits early on a null PreEffect.
    /// </summary>
    private void ReLord()
    {
        if (PreEffect == null)
        {
            return;
        }
        Breed.Instance().Create(_poolName, PreEffect);
        _preEffectPool = Breed.Instance().Get(_poolName);
        // Only 0 is raised to 1; the value is used as given otherwise.
        if (PreReLordNum == 0)
        {
            PreReLordNum = 1;
        }
        _preEffectPool.Preload(PreReLordNum, MainCa.EffectPool, new Vector3());

    }
    /// <summary>
    /// Does nothing when ReLord created no pool.
    /// </summary>
    public void RemovePool()
    {
        if (_preEffectPool != null)
        {
            _preEffectPool.Clear();
        }
    }
    #endregion
    #region 当技能释放时，触发的函数
    /// <summary>
    /// Returns false while the lockout is active, when there are no targets, when the hero has no
    /// BiSha skill data, or when no skill callback is set. Otherwise it starts the lockout: a
    /// second MakeEffect 0.4 s later is refused, and one after 1 s passes.
    /// </summary>
    private bool TrySkillHit()
    {
        if (_needSkillSpace || HeroManager.SkillTargets.Count == 0 || RoleData.SkillDataBiSha.Count == 0 || DataManager.MySkillBiSha == null)
        {
            return false;
        }
        _needSkillSpace = true;
        // Invoke finds the method by name, so renaming SkillSpaceFree without updating this string
        // means the lockout is never cleared.
        Invoke("SkillSpaceFree", 1f);
        return true;
    }


    #endregion
    #region 被鼠标选择，有些技能需要选择一个对象。
    /// <summary>
    /// 被鼠标锁定
    /// </summary>
    /// <param name="i">0是近战，1是远程</param>
    public void BeSelected(int i = 0)
    {
        RoleData.BeSelect = true;
        // Looks up the seat's screen position and mirrors x for the Player side.
        Vector3 models = MainCa.PosList[RoleData.Seat];
        if (tag == "Player")
        {
            models = new Vector3(-models.x, models.y, models.z);

        }
        switch (i)
        {
            case 0:

                break;
            case 1:

                break;
        }
    }

    /// <summary>
    /// 取消选择
    /// </summary>
    public void CancelSelect()
    {
     
    }
    #endregion
    #region 技能触发时
    /// <summary>
    /// 某组技能的触发
    /// </summary>
    public void MySkillHit(HeroManager ob)
    {
        // A null argument does nothing. Otherwise the hero becomes a one-element target list for
        // the skill callback.
        if (ob != null)
        {
            HeroManager o = ob.GetComponent<HeroManager>();
            List<HeroManager> targets;
            List<HeroManager> targetList = new List<HeroManager>();
            targetList.Add(o);
            targets = targetList;
            DataManager.MySkillBiSha(HeroManager, DataManager, RoleData, targets);
        }
    }
    /// <summary>
    /// 技能的触发
    /// </summary>
    public void MySkillHit(List<HeroManager> targets=null)
    {
        // Applies the skill callback to the hero's current SkillTargets list.
        DataManager.MySkillBiSha(HeroManager, DataManager, RoleData, HeroManager.SkillTargets);
    }
    private void SkillSpaceFree()
    {
        _needSkillSpace = false;
    }
    #endregion
    #region 技能特效产生的函数
    public void MakeEffect()
    {
        if (!TrySkillHit())
        {
            return;
        }

        // Transformation and WeaponReplace run synchronously. The screen, row, single-target and
        // shot types continue in coroutines after this returns.
        switch (SkillType)
        {
            case MySkillType.Immediate:
                MySkillHit();
                break;
            case MySkillType.FullScreen:
                StartCoroutine(ScreenEffect());
                break;
            case MySkillType.HalfScreen:
                StartCoroutine(HalfScreen());
                break;
            case MySkillType.SingleOnceAll:
                StartCoroutine(TargetOnceAll());
                break;
            case MySkillType.SingleRow:
                StartCoroutine(RowEffct());
                break;
            case MySkillType.Shot:
                StartCoroutine(ShotEffect());
                break;
            case MySkillType.Transformation:
                Transformation();
                break;
            // WeaponReplace passes TrySkillHit and takes the cooldown, then swaps the weapon.
            case MySkillType.WeaponReplace:
                WeaponReplace();
                break;
            case MySkillType.PassiveSkill:
                MySkillHit();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }


    }
    /// <summary>
    /// 点对点
    /// </summary>
    IEnumerator TargetOnceAll()
    {
        if (PreEffect == null)
        {
            yield break;
        }

        if (HeroManager.SkillTargets == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }

        // One effect per target is spawned, shifted by -1 on z and parented under the camera's
        // effect pool. The hit is applied once, for all targets together, after the delay.
        for (int i = HeroManager.SkillTargets.Count - 1; i >= 0; i--)
        {
            Vector3 position = HeroManager.SkillTargets[i].transform.position + new Vector3(0, 0, -1);
            GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position,
                      Quaternion.Euler(Vector3.zero), MainCa.EffectPool.transform);
            EffectItem effectItem = skillEffect.GetComponent<EffectItem>();
            effectItem.MyPoolName = _poolName;
            effectItem.EffectGo(HeroManager, true, HeroManager.SkillTargets[i]);
        }
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
    }
    /// <summary>
    /// 全屏技能（对两边都有影响的）
    /// </summary>
    IEnumerator ScreenEffect()
    {
        if (PreEffect == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        // The effect is placed 0.5 units below the full-screen anchor and returned to the pool
        // right after the hit.
        Vector3 position = _MiddlePoint.position + new Vector3(0, -0.5f, 0);
        GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position,
            Quaternion.Euler(Vector3.zero), null);
        skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        Breed.Instance().Get(_poolName).Unspawn(skillEffect);

    }
    /// <summary>
    ///半屏技能（只对技能释放者对面的整行有影响） 
    /// </summary>
    IEnumerator HalfScreen()
    {

        if (PreEffect == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        Vector3 position;
        // Picks the half of the screen the target is on. Example: a Player caster targeting an
        // Enemy uses the right anchor, and targeting its own side uses the left. An Enemy caster
        // mirrors this.
        if (HeroManager.SkillTargets[0].CompareTag(_enemy))
        {
            if (gameObject.CompareTag("Player"))
            {
                position = _rightPoint.position;
            }
            else
            {
                position = _leftPoint.position;
            }
        }
        else
        {
            if (gameObject.CompareTag("Player"))
            {
                position = _leftPoint.position;
            }
            else
            {
                position = _rightPoint.position;
            }

        }
        GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position,
            Quaternion.Euler(Vector3.zero), null);
        skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        // The effect stays visible one second after the hit before it is returned to the pool.
        yield return new WaitForSeconds(1);
        Breed.Instance().Get(_poolName).Unspawn(skillEffect);

    }

    /// <summary>
    /// 单列类型(对释放的技能目标整列都有影响，必须是第一击有影响！)
    /// </summary>
    IEnumerator RowEffct()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        // Only the first target's position is used for the effect, whatever the row contains.
        Vector3 position = HeroManager.SkillTargets[0].transform.position;
        if (RowEffectIsCreat)
        {
            GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(position,
                   Quaternion.Euler(Vector3.zero), null);
            skillEffect.GetComponent<EffectItem>().EffectGo(HeroManager, true, null);
            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();
        }
        else
        {
            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();

        }
    }

    /// <summary>
    /// 投射法术类似飞镖
    /// </summary>
    IEnumerator ShotEffect()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        if (AttackEffectCreator.ShotPoint == null)
        {
            yield break;
        }
        // This coroutine never calls MySkillHit. Each projectile instead receives the caster and
        // its target through EffectShot.
        for (int i = HeroManager.SkillTargets.Count - 1; i >= 0; i--)
        {
            GameObject skillEffect = Breed.Instance().Get(_poolName).Spawn(AttackEffectCreator.ShotPoint.transform.position,
                       Quaternion.Euler(Vector3.zero), null);
            EffectItem et = skillEffect.GetComponent<EffectItem>();
            et.MyPoolName = _poolName;
            et.EffectShot(HeroManager, true, HeroManager.SkillTargets[i]);
        }

    }

    /// <summary>
    /// 特效飞行伤害
    /// </summary>
    private void Shot(HeroManager target)
    {
        GameObject moveSkill = SetPosition(target);

        // v is the tilt angle in degrees, in [0, 90]. Example: caster at (0, 0) and target at (-3,
        // 3) give h = -3 and f = 3, so v = 45. A flipped effect (y rotation over 1°) negates v. If
        // the target is above the caster (h < 0), the z rotation is v. If it is below, the
        // rotation is -v, or 0 when the height gap is under 1 unit.
        float h = transform.position.y - target.transform.position.y;
        float f = transform.position.x - target.transform.position.x;
        float v = Mathf.Atan2(Mathf.Abs(h), Mathf.Abs(f)) * Mathf.Rad2Deg;
        if (Math.Abs(moveSkill.transform.localEulerAngles.y) > 1)
            v = -v;

        if (h < 0)
        {
            moveSkill.transform.localEulerAngles = new Vector3(0, moveSkill.transform.rotation.eulerAngles.y, v);
        }
        else
        {
            moveSkill.transform.localEulerAngles = Mathf.Abs(h) < 1 ? new Vector3(0, moveSkill.transform.rotation.eulerAngles.y, 0) : new Vector3(0, moveSkill.transform.rotation.eulerAngles.y, -v);
        }
        moveSkill.GetComponent<EffectItem>().EffectShot();

    }

    private GameObject SetPosition(HeroManager target)
    {

        // The spawn rotation is the caster's rotation plus 45° on z, and Shot later overrides it.
        Vector3 vector3 = transform.rotation.eulerAngles + new Vector3(0, 0, 45);
        Vector3 initPos = Vector3.zero;

        GameObject moveSkill = Breed.Instance().Get(_poolName).Spawn(initPos, Quaternion.Euler(vector3), AttackEffectCreator.ShotPoint.transform);
        // Resets the local position so the projectile starts exactly at ShotPoint, however Spawn
        // placed it.
        moveSkill.transform.localPosition = new Vector3(0, 0, 0);

        EffectItem tt = moveSkill.GetComponent<EffectItem>();
        tt.Target = target;
        tt.MyPoolName = _poolName;
        tt.SourceObj = HeroManager;
        return moveSkill;
    }




    /// <summary>
    /// 变身技能
    /// </summary>
    void Transformation()
    {
        // The skill's hit is applied to the caster itself before the model swap.
        MySkillHit(HeroManager);
        float x = HeroManager.MyModel.transform.localScale.x;
        HeroManager.MyModel.SetActive(false);
        // Requires a child named "SkillModel"; without it, .gameObject throws.
        GameObject tmpObj = transform.FindChild("SkillModel").gameObject;
        tmpObj.SetActive(true);
        Transform tmpTran = tmpObj.transform;
        tmpTran.localPosition = new Vector3(tmpTran.localPosition.x, tmpTran.localPosition.y, tmpTran.localPosition.z - 0.1f);
        // The sign of the old x scale keeps the facing, while y uses the absolute value so the
        // model is never upside down. Example: x = -1 gives (-1.2, 1.2, 1).
        tmpTran.localScale = new Vector3(1.2f * x, 1.2f * Math.Abs(x), 1);
        SkeletonAnimation sk = tmpObj.GetComponent<SkeletonAnimation>();
        HeroManager.MySkeletonAnimation = sk;
        // Animation events are rewired to the new skeleton so HeroManager keeps receiving them
        // after the swap.
        HeroManager.SetupSetAnimationEvent(sk);
        RoleData.CanHurt = true;
        RoleData.CanHurtAnimation = false;
        HeroManager.StateChangeCheck();
    }


    /// <summary>
    /// 武器更换
    /// </summary>
    void WeaponReplace()
    {
        if (string.IsNullOrEmpty(WeapNewName) || string.IsNullOrEmpty(WeapSlotName) ||
            string.IsNullOrEmpty(WeaponOldName))
        {
            MonoBehaviour.print("换武器的技能没有数据");
            return;
        }
        // Resets every slot to its setup attachment first, so only the weapon slot differs from
        // the setup pose after the swap.
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetAttachment(WeapSlotName, WeapNewName);

    }
    #endregion


}
