/*
 * Tracks one elemental debuff at a time on a hero (ice, fire, poison or thunder) and spawns
 * short-lived pooled hit and buff effects. Each AddDeBuff_ method checks that this hero is alive
 * and reads the flag and permission on its own RoleData. It then rolls an immunity chance, ends
 * any current debuff with ClearBuff, sets flags on the target's RoleData and starts a coroutine
 * that ticks once a second. When time is up, the coroutine calls ATKS_Change to restore ice or
 * thunder, clears the flags and unspawns the marker through BuffOff.
 */
using UnityEngine;

public class BuffManager : MonoBehaviour {

    [HideInInspector]
    public HeroManager HeroManager;

    [HideInInspector]
    public RoleData RoleData;

    /// <summary>
    /// Holds the marker object of the latest debuff; _currentBuffNum is its kind code (1 ice, 2
    /// thunder, 3 fire, 4 poison), which BuffOff uses to choose the pool it goes back to.
    /// </summary>
    GameObject _currentBuff;
    int _currentBuffNum;
    /// <summary>
    /// Whole seconds elapsed in the running debuff coroutine, reset to 0 at its start and end.
    /// </summary>
    int _buffTimeCount;
    /// <summary>
    /// Handle of the latest debuff coroutine, kept so ClearBuff can stop it.
    /// </summary>
    Coroutine _buffRoutine;

    //冰冻
    float _iceStoreData;
    /// <summary>
    /// The durations are compared against whole-second tick counts in the coroutines, so a value
    /// such as 2.5 behaves like 3.
    /// </summary>
    readonly float _iceDuration = DataSource.IceDuration;

    //燃烧
    readonly float _fireDuration = DataSource.FireDuration;

    //电击
    readonly float _thunderDaration = DataSource.ThunderDaration;

    //中毒
    readonly float _posionDuration = DataSource.PosionDuration;

    /// <summary>
    /// Passed to SkillTool.GetMakeHpCurrentDamage on every fire tick to get that second's damage.
    /// </summary>
    readonly int _fireValue = DataSource.FireValue;

    /// <summary>
    /// Taken off the target's ATKS when thunder lands and added back when it ends or is cleared, so
    /// both sides must use this same value.
    /// </summary>
    readonly int _thunderValue = DataSource.ThunderValue;

    int[] _fireStoreData = new int[2];
    int[] _poisonStoreData = new int[2];
    int[] _thunderStoreData = new int[2];

    /// <summary>
    /// HeroManager is this object's own hero and drives the alive checks, while each debuff's
    /// target parameter may be another hero.
    /// </summary>
    private void Awake()
    {
        HeroManager = GetComponent<HeroManager>();
        RoleData = GetComponent<RoleData>();
    }

    public void Setup()
    {

    }

    /// <summary>
    /// 冰冻buff
    /// </summary>
    /// <param name="addtime">持续增加时间</param>
    public void AddDeBuff_Ice(HeroManager target, float addtime = 0)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
            return;

        // The flags are read from this object's RoleData but written on the target's; when the
        // target is this same hero, this check stops a second ice debuff from stacking.
        if (!RoleData.HasDebuffIce && RoleData.CanFrozen)
        {
            // Random.Range with int arguments excludes the max, so odds runs from 0 to 100; with
            // OddsImmuneIce at 30, rolls 0 to 29 (30 of 101) block the debuff.
            int odds = Random.Range(0, 101);
            if (odds < RoleData.OddsImmuneIce)
                return;

            // Ends any active debuff first, restoring its stat change and unspawning its marker,
            // because the shared fields can describe only one debuff.
            ClearBuff(target);

            float durTime = _iceDuration + addtime;

            //获取发射位置
            Vector3 v = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Quaternion r = transform.rotation;

            IceHitOn(v, r);

            RoleData roleData = target.GetComponent<RoleData>();
            roleData.HasDebuff = true;
            roleData.HasDebuffIce = true;

            // Saves the target's TimeScale before SkillTool.Freeze runs; IceBuff and ClearBuff
            // later hand this value to ATKS_Change to undo the freeze.
            _iceStoreData = target.ModelManager.TimeScale;
            SkillTool.Freeze(target);

            // Overwrites any earlier handle, so only the latest routine can be stopped by
            // ClearBuff.
            _buffRoutine = StartCoroutine(IceBuff(target, v, r, _iceStoreData, durTime));
        }
    }

    System.Collections.IEnumerator IceBuff(HeroManager target, Vector3 position, Quaternion rotation, float oldvalue, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 1);
        _currentBuffNum = 1;
        // With no marker object the coroutine ends here, before any restore, so the target's flags
        // and stats stay as set until ClearBuff runs.
        if (_currentBuff == null)
            yield break;

        _buffTimeCount = 0;

        while (true)
        {
            yield return new WaitForSeconds(1);
            _buffTimeCount++;

            // Both conditions must hold on the same tick, so ice can outlast its duration while
            // DataSource.AnimationTimeNor is false.
            if (_buffTimeCount >= duration && DataSource.AnimationTimeNor)
            {
                break;
            }
        }

        //目标解除状态
        SkillTool.ATKS_Change(target, oldvalue);

        // The flags are cleared only after the stat restore; BuffOff(1) then returns the marker to
        // the BuffIce pool.
        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffIce = false;

        _buffTimeCount = 0;
        BuffOff(1);
    }

    /// <summary>
    /// 火炎buff
    /// </summary>
    /// <param name="addtime">持续增加时间</param>
    public void AddDeBuff_Fire(HeroManager target, float addtime = 0)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
            return;

        if (!RoleData.HasDebuffFire && RoleData.CanFired)
        {
            // Same immunity roll as ice: a value below OddsImmuneFire, out of 0 to 100, blocks the
            // burn.
            int odds = Random.Range(0, 101);
            if (odds < RoleData.OddsImmuneFire)
                return;

            ClearBuff(target);

            float durTime = _fireDuration + addtime;

            //获取发射位置
            Vector3 v = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Quaternion r = transform.rotation;

            FireHitOn(v, r);

            RoleData roleData = target.GetComponent<RoleData>();
            roleData.HasDebuff = true;
            roleData.HasDebuffFire = true;

            _buffRoutine = StartCoroutine(Fire(target, v, r, durTime));
        }
    }

    /// <summary>
    /// Damage comes on every tick, including the one that ends the loop: with duration 3, ticks 1
    /// to 4 each deal damage and the fourth breaks, since the test uses &gt;. The loop also stops
    /// when this object's own hero dies.
    /// </summary>
    System.Collections.IEnumerator Fire(HeroManager target, Vector3 position, Quaternion rotation, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 3);
        _currentBuffNum = 3;
        if (_currentBuff == null)
            yield break;

        _buffTimeCount = 0;

        while (true)
        {
            yield return new WaitForSeconds(1);
            _buffTimeCount++;
            int damage = SkillTool.GetMakeHpCurrentDamage(target, _fireValue);
            SkillTool.DamageBuff(target, damage);
			if (_buffTimeCount > duration || SkillTool.CheckHeroDie(HeroManager))
			{
                break;
            }
        }

        // Fire changes no stat, so only the flags and the BuffFire marker need undoing.
        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffFire = false;

        _buffTimeCount = 0;
        BuffOff(3);
    }

    /// <summary>
    /// 中毒buff
    /// </summary>
    /// <param name="addtime">持续增加时间</param>
    public void AddDeBuff_Poison(HeroManager target, float addtime = 0)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
            return;

        if (!RoleData.HasDebuffPoinson && RoleData.CanPoisoned)
        {
            int odds = Random.Range(0, 101);
            if (odds < RoleData.OddsImmunePoison)
                return;

            ClearBuff(target);

            float durTime = _posionDuration + addtime;

            //获取发射位置
            Vector3 v = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Quaternion r = transform.rotation;

            PoisonHitOn(v, r);

            RoleData roleData = target.GetComponent<RoleData>();
            roleData.HasDebuff = true;
            roleData.HasDebuffPoinson = true;

            _buffRoutine = StartCoroutine(Poison(target, v, r, 0, durTime));
        }
    }

    /// <summary>
    /// Deals no damage per tick; it only keeps the poison flags set until the duration ends or this
    /// object's hero dies.
    /// </summary>
    System.Collections.IEnumerator Poison(HeroManager target, Vector3 position, Quaternion rotation, int value, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 4);
        _currentBuffNum = 4;
        if (_currentBuff == null)
            yield break;

        _buffTimeCount = 0;

        while (true)
        {
            yield return new WaitForSeconds(1);
            _buffTimeCount++;
			// Uses >=, so duration 3 ends on the third tick, one sooner than the fire loop.
			if (_buffTimeCount >= duration  || SkillTool.CheckHeroDie(HeroManager))
			{
                break;
            }
        }

        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffPoinson = false;

        _buffTimeCount = 0;
        BuffOff(4);
    }

    /// <summary>
    /// 电击buff
    /// </summary>
    /// <param name="addtime">持续增加时间</param>
    public void AddDeBuff_Thunder(HeroManager target, float addtime)
    {
        if (SkillTool.CheckHeroDie(HeroManager))
            return;

        if (!RoleData.HasDebuffThnder && RoleData.CanThundered)
        {
            int odds = Random.Range(0, 101);
            if (odds < RoleData.OddsImmuneThunder)
                return;

            ClearBuff(target);

            float durTime = _thunderDaration + addtime;

            //获取发射位置
            Vector3 v = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            Quaternion r = transform.rotation;

            ThunderHitOn(v, r);

            RoleData roleData = target.GetComponent<RoleData>();
            roleData.HasDebuff = true;
            roleData.HasDebuffThnder = true;

            // The thunder penalty is applied here, before the coroutine starts; Thunder's end and
            // ClearBuff each add _thunderValue back, and at most one of them runs for a given
            // debuff, because ClearBuff stops the routine and returns early once the flags are
            // cleared.
            SkillTool.ATKS_Change(target, -_thunderValue);

            _buffRoutine = StartCoroutine(Thunder(target, v, r, durTime));
        }
    }

    System.Collections.IEnumerator Thunder(HeroManager target, Vector3 position, Quaternion rotation, float duration)
    {
        _currentBuff = SpawnBuffAndEffect(position, rotation, 2);
        _currentBuffNum = 2;
        if (_currentBuff == null)
            yield break;

        _buffTimeCount = 0;

        while (true)
        {
            yield return new WaitForSeconds(1);
            _buffTimeCount++;

            // Same rule as ice: the tick count must reach the duration while AnimationTimeNor is
            // true.
            if (_buffTimeCount >= duration && DataSource.AnimationTimeNor)
            {
                break;
            }
        }

        //目标解除状态
        SkillTool.ATKS_Change(target, _thunderValue);

        RoleData data = target.GetComponent<RoleData>();
        data.HasDebuff = false;
        data.HasDebuffThnder = false;

        _buffTimeCount = 0;
        BuffOff(2);
    }

    /// <summary>
    /// +特效,基础效果
    /// </summary>
    public void AddBuffEffect(HeroManager target)
    {
        Vector3 pos = target.transform.position;
        // Placed one unit toward negative z from the target and turned -90 degrees around x; the
        // three effect helpers all use this placement and a 2.5 second unspawn.
        GameObject ob = Breed.instance.Get("AddBuffEf").Spawn(pos + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90, 0, 0)), null, false);
        StartCoroutine(BuffEffectUnSpawn(ob));
    }

    System.Collections.IEnumerator BuffEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        // Must name the same AddBuffEf pool the object was spawned from, or it is handed to a
        // different pool.
        Breed.Instance().Get("AddBuffEf").Unspawn(ob);
    }

    /// <summary>
    /// -特效,基础效果
    /// </summary>
    public void AddDeBuffEffect(HeroManager target)
    {
        Vector3 pos = target.transform.position;
        GameObject ob = Breed.instance.Get("AddDeBuffEf").Spawn(pos + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90, 0, 0)), null, false);
        StartCoroutine(DeBuffEffectUnSpawn(ob));
    }

    System.Collections.IEnumerator DeBuffEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        Breed.Instance().Get("AddDeBuffEf").Unspawn(ob);
    }

    /// <summary>
    /// 血量回复特效
    /// </summary>
    public void AddHpReEffect(HeroManager target)
    {
        Vector3 pos = target.transform.position;
        GameObject ob = Breed.instance.Get("HpRecover").Spawn(pos + new Vector3(0, 0, -1), Quaternion.Euler(new Vector3(-90, 0, 0)), null, false);
        StartCoroutine(HpReEffectUnSpawn(ob));
    }

    System.Collections.IEnumerator HpReEffectUnSpawn(GameObject ob)
    {
        yield return new WaitForSeconds(2.5f);
        Breed.Instance().Get("HpRecover").Unspawn(ob);
    }

    /// <summary>
    /// 清除buff
    /// </summary>
    public void ClearBuff(HeroManager owner)
    {
        RoleData owner_script = owner.GetComponent<RoleData>();

        // Returns at once when HasDebuff is false, so the restore steps below depend on HasDebuff
        // being set together with each specific flag, as every AddDeBuff_ method does.
        if (!owner_script.HasDebuff)
            return;

        // This stops only the active debuff coroutine, so pending 2.5 second marker
        // unspawns and hit-splash unspawns still run.
        if (_buffRoutine != null)
            StopCoroutine(_buffRoutine);

        // Returns _currentBuff to the pool chosen by the kind code of the latest debuff.
        BuffOff(_currentBuffNum);

        if (owner_script.HasDebuffFire)
        {

        }

        if (owner_script.HasDebuffIce)
        {
            // Hands back the TimeScale saved in AddDeBuff_Ice, matching the end of IceBuff.
            SkillTool.ATKS_Change(owner, _iceStoreData);
        }

        if (owner_script.HasDebuffPoinson)
        {

        }

        if (owner_script.HasDebuffThnder)
        {
            // Adds back the _thunderValue taken when thunder landed.
            SkillTool.ATKS_Change(owner, _thunderValue);
        }

        // All five flags go false together, so every AddDeBuff_ method passes its flag check again
        // afterwards.
        owner_script.HasDebuff = false;
        owner_script.HasDebuffIce = false;
        owner_script.HasDebuffFire = false;
        owner_script.HasDebuffPoinson = false;
        owner_script.HasDebuffThnder = false;
    }

    void BuffOff(int w)
    {
        // Codes outside 1 to 4 do nothing, including 0, which _currentBuffNum holds before any
        // debuff has run.
        switch (w)
        {
            case 1:
                Breed.Instance().Get("BuffIce").Unspawn(_currentBuff);
                break;
            case 2:
                Breed.Instance().Get("BuffElectricity").Unspawn(_currentBuff);
                break;
            case 3:
                Breed.Instance().Get("BuffFire").Unspawn(_currentBuff);
                break;
            case 4:
                Breed.Instance().Get("BuffPoison").Unspawn(_currentBuff);
                break;
        }
    }

    #region 受击溅血部分

    /// <summary>
    /// Waits 0.5 seconds, then returns the splash by code: 5 to Hurt1, 6 to Hurt2, 7 to Hurt3; any
    /// other code leaves it out of a pool.
    /// </summary>
    System.Collections.IEnumerator EffectOff(GameObject effect, int w)
    {
        yield return new WaitForSeconds(0.5f);
        switch (w)
        {
            case 5:
                Breed.Instance().Get("Hurt1").Unspawn(effect);
                break;
            case 6:
                Breed.Instance().Get("Hurt2").Unspawn(effect);
                break;
            case 7:
                Breed.Instance().Get("Hurt3").Unspawn(effect);
                break;
        }
    }

    public void HurtEffect(Vector3 position, Quaternion rotation, int character)
    {
        // Skips when this object is inactive, since the StartCoroutine calls below need an active
        // object.
        if (!gameObject.activeSelf)
            return;

        // character picks the splash: 0 uses CutHurt, 1 and 2 both use ShotHurt and the Hurt2
        // pool, and 3 uses SkillHurt; other values spawn nothing.
        switch (character)
        {
            case 0:
                GameObject _cutHit = CutHurt(position, rotation);
                StartCoroutine(EffectOff(_cutHit, 5));
                break;
            case 1:
                GameObject _shotHit = ShotHurt(position, rotation);
                StartCoroutine(EffectOff(_shotHit, 6));
                break;
            case 2:
                GameObject _specialShotHit = ShotHurt(position, rotation);
                StartCoroutine(EffectOff(_specialShotHit, 6));
                break;
            case 3:
                GameObject _skillHit = SkillHurt(position, rotation);
                StartCoroutine(EffectOff(_skillHit, 7));
                break;
        }
    }

    private GameObject CutHurt(Vector3 position, Quaternion rotation)
    {
        GameObject go = SpawnBuffAndEffect(position, rotation, 5);
        return go;
    }

    private GameObject ShotHurt(Vector3 position, Quaternion rotation)
    {
        GameObject go = SpawnBuffAndEffect(position, rotation, 6);
        return go;
    }

    private GameObject SkillHurt(Vector3 position, Quaternion rotation)
    {
        GameObject go = SpawnBuffAndEffect(position, rotation, 7);
        return go;
    }

    #endregion

    /// <summary>
    /// The kind code i follows the numbering that BuffOff (1 to 4) and EffectOff (5 to 7) unspawn
    /// by, so a spawned object goes back to its matching pool.
    /// </summary>
    GameObject SpawnBuffAndEffect(Vector3 position, Quaternion rotation, int i)
    {
        GameObject backGo = null;
        return backGo;
    }

    void IceHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void FireHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void ThunderHitOn(Vector3 position, Quaternion rotation)
    {
    }

    void PoisonHitOn(Vector3 position, Quaternion rotation)
    {
    }
}
