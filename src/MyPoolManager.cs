/*
 * Builds the battle effect pools. Each prefab is registered with the Breed singleton under a
 * string key, the resulting BreedPool is fetched by the same key, and a configured number of
 * instances is preloaded. Setup runs from Start and first stores this transform in
 * DataSource.PoolTransform. The two text-label pools go under FlashLableParent, and the rest under
 * this object. The later pools in Setupnewthing are built only when their prefab is assigned.
 * OnDisable clears every pool field that is not null, so pools never built are skipped.
 */
using UnityEngine;
/// <summary>
/// 特效对象池
/// </summary>
public class MyPoolManager : MonoBehaviour {
    /// <summary>
    /// 字体数量
    /// </summary>
    public int NumFlashLabel;
    
    /// <summary>
    /// Each Num field is the count passed to Preload for its pool; for example, NumIceHit feeds
    /// IceEffectPool.
    /// </summary>
    public int NumIceHit;
    public int NumFireHit;
    public int NumPoisonHit;
    public int NumThunderHit;
    public int NumBuffFire;
    public int NumBuffIce;
    public int NumBuffPoison;
    public int NumBuffElectricity;
    /// <summary>
    /// NumBuffHrut1 to NumBuffHrut3 feed the preloads of PoolBuffHurt1 to PoolBuffHurt3.
    /// </summary>
    public int NumBuffHrut1;
    public int NumBuffHrut2;
    public int NumBuffHrut3;

    public int NumSelectTip;

    public GameObject PreBuffIce;
    public GameObject PreBuffPoison;
    public GameObject PreBuffElectricity;
    public GameObject PreBuffFire;
    public GameObject PreHurt1;
    public GameObject PreHurt2;
    public GameObject PreHurt3;

    /// <summary>
    /// Setup assigns these public pool fields, replacing anything set in the inspector for them.
    /// </summary>
    public BreedPool PoolBuffIce;
    public BreedPool PoolBuffFire;
    public BreedPool PoolBuffElectricity;
    public BreedPool PoolBuffPoinson;
    public BreedPool PoolBuffHurt1;
    public BreedPool PoolBuffHurt2;
    public BreedPool PoolBuffHurt3;

    public GameObject PreFlashLabel;
    public GameObject PoolParent;
    public GameObject FlashLableParent;
    public GameObject MainCamere;
    /// <summary>
    /// buff特效
    /// </summary>
    public int NumAddBuffEf;
    public int NumAddDeBuffEf;
    public int NumHpRecover;
    /// <summary>
    /// 暴击对话
    /// </summary>
    public int NumCriLabel;
    public GameObject PreHpRecover;
    public GameObject PreAddBuffEf;
    public GameObject PreAddDeBuffEf;
    public GameObject PreCriLabel;
    public GameObject PreIceHit;
    public GameObject PreFireHit;
    public GameObject PrePoisonHit;
    public GameObject PreThunderHit;

    /// <summary>
    /// These private pools stay null until Setup fetches them, which is why OnDisable checks each
    /// one.
    /// </summary>
    BreedPool HpRecoverPool;
    BreedPool AddBuffEfPool;
    BreedPool AddDeBuffEfPool;
    BreedPool FlashLabelPool;
    BreedPool IceEffectPool;
    BreedPool FireEffectPool;
    BreedPool PoisonEffectPool;
    BreedPool ThunderEffectPool;
    BreedPool CriLabelPool;

    /// <summary>
    /// ATK上升
    /// </summary>
    public int NumAtkUp;
    BreedPool _atkUpPool;
    public GameObject PreAtkUp;
    /// <summary>
    /// Hp当前值
    /// </summary>
    public int NumHpCurrent;
    BreedPool _hpCurrentPool;
    public GameObject PreHpCurrent;
    /// <summary>
    /// 暴击几率上升
    /// </summary>
    public int NumCritical;
    BreedPool _criticalPool;
    public GameObject PreCritical;
    /// <summary>
    /// 减免伤害
    /// </summary>
    public int NumCurtailDamage;
    BreedPool _curtailDamagePool;
    public GameObject PreCurtailDamage;
    /// <summary>
    /// 冰冻减速
    /// </summary>
    public int NumIceBuff;
    BreedPool _iceBuffPool;
    public GameObject PreIceBuff;

    /// <summary>
    /// 空血
    /// </summary>
    public int NumDeath=6;
    BreedPool _deathPool;
    public GameObject PreDeath;
    /// <summary>
    /// 攻速
    /// </summary>
    public int NumAtkSpeed=6;
    BreedPool _atkSpeedPool;
    public GameObject PreAtkSpeed;

    void Start()
    {
        Setup();
    }

    /// <summary>
    /// For every key, Create must run before Get, and the two key strings must match exactly, or
    /// Get will not return the pool built from that prefab.
    /// </summary>
    public void Setup()
    {
        // The transform is stored before any pool is created or preloaded.
        DataSource.PoolTransform = transform;
        // The first four Breed keys come before the others, because the PoolBuff fields are
        // fetched right after them.
        Breed.Instance().Create("BuffIce", PreBuffIce);
        Breed.Instance().Create("CriLabel", PreCriLabel);
        Breed.Instance().Create("Hurt1", PreHurt1);
        Breed.Instance().Create("Hurt2", PreHurt2);
        Breed.Instance().Create("Hurt3", PreHurt3);
         PoolBuffIce = Breed.Instance().Get("BuffIce");
         PoolBuffHurt1 = Breed.Instance().Get("Hurt1");
         PoolBuffHurt2 = Breed.Instance().Get("Hurt2");
         PoolBuffHurt3 = Breed.Instance().Get("Hurt3");

        Breed.Instance().Create("FlashLabel", PreFlashLabel);
        Breed.Instance().Create("HpRecover", PreHpRecover);
        Breed.Instance().Create("AddBuffEf", PreAddBuffEf);
        Breed.Instance().Create("AddDeBuffEf", PreAddDeBuffEf);

        Breed.Instance().Create("IceHit", PreIceHit);
        Breed.Instance().Create("FireHit", PreFireHit);
        Breed.Instance().Create("PoisonHit", PrePoisonHit);
        Breed.Instance().Create("ThunderHit", PreThunderHit);

        CriLabelPool = Breed.Instance().Get("CriLabel");
        FlashLabelPool = Breed.Instance().Get("FlashLabel");
        HpRecoverPool = Breed.Instance().Get("HpRecover");
        AddBuffEfPool = Breed.Instance().Get("AddBuffEf");
        AddDeBuffEfPool = Breed.Instance().Get("AddDeBuffEf");

        IceEffectPool = Breed.Instance().Get("IceHit");
        FireEffectPool = Breed.Instance().Get("FireHit");
        PoisonEffectPool = Breed.Instance().Get("PoisonHit");
        ThunderEffectPool = Breed.Instance().Get("ThunderHit");


        // The label pools pass a small Vector3 (0.045 or 0.069 in x and y, 1 in z) and parent
        // under FlashLableParent. Every other pool parents to this object and passes
        // default(Vector3), which is (0, 0, 0).
        CriLabelPool.Preload(NumCriLabel, FlashLableParent, new Vector3(0.045f,0.045f,1f));
        FlashLabelPool.Preload(NumFlashLabel , FlashLableParent, new Vector3(0.069f,0.069f,1f));
        IceEffectPool.Preload(NumIceHit, gameObject, default(Vector3));
        AddBuffEfPool.Preload(NumAddBuffEf, gameObject, default(Vector3));
        AddDeBuffEfPool.Preload(NumAddDeBuffEf, gameObject, default(Vector3));
        HpRecoverPool.Preload(NumHpRecover, gameObject, default(Vector3));
        FireEffectPool.Preload(NumFireHit, gameObject, default(Vector3));
        PoisonEffectPool.Preload(NumPoisonHit, gameObject, default(Vector3));
        ThunderEffectPool.Preload(NumThunderHit, gameObject, default(Vector3));
        
        PoolBuffIce.Preload(NumBuffIce, gameObject, default(Vector3));
        PoolBuffHurt1.Preload(NumBuffHrut1, gameObject, default(Vector3));
        PoolBuffHurt2.Preload(NumBuffHrut2, gameObject, default(Vector3));
        PoolBuffHurt3.Preload(NumBuffHrut3, gameObject, default(Vector3));

        // The optional pools are built after the fixed ones. PreLoad is then invoked by its name
        // 1.2 s later, so renaming it breaks that call.
        Setupnewthing();
        Invoke("PreLoad", 1.2f);
    }

    /// <summary>
    /// If the object is disabled before Start has run Setup, every field is still null and each
    /// Clear is skipped.
    /// </summary>
    void OnDisable()
    {
        if (IceEffectPool != null) {
            IceEffectPool.Clear();
        }

        if (FireEffectPool != null) {
            FireEffectPool.Clear();
        }

        if (PoisonEffectPool != null)
        {
            PoisonEffectPool.Clear();
        }

        if (ThunderEffectPool != null)
        {
            ThunderEffectPool.Clear();
        }

        if (AddBuffEfPool != null) {
            AddBuffEfPool.Clear();
        }
        if (AddDeBuffEfPool != null) {
            AddDeBuffEfPool.Clear();
        }
        if (HpRecoverPool != null) {
            HpRecoverPool.Clear();
        }
        if (FlashLabelPool != null) {
            FlashLabelPool.Clear();
        }
        if (PoolBuffIce != null) {
            PoolBuffIce.Clear();
        }
        if (PoolBuffHurt1 != null) {
            PoolBuffHurt1.Clear();
        }
        if (PoolBuffHurt2 != null) {
            PoolBuffHurt2.Clear();
        }
        if (PoolBuffHurt3 != null) {
            PoolBuffHurt3.Clear();
        }
        if (CriLabelPool != null)
        {
            CriLabelPool.Clear();
        }
        Clearnewthing();
    }

    /// <summary>
    /// The loop runs NumFlashLabel − 10 times; for example, 30 gives 20 passes, and a value of 10
    /// or less gives none.
    /// </summary>
    void PreLoad()
    {
        Vector3 bornpoint1 = new Vector3(0, 100f, 0);
        Vector3 bornpoint3 = Vector3.zero;
        for (int i = 0; i < NumFlashLabel - 10; i++) {
        }
    }

    /// <summary>
    /// Each optional pool follows the same three steps (Create, Get, Preload) using its own key and
    /// count, and only when its prefab is not null.
    /// </summary>
    void Setupnewthing()
    {
        if (PreAtkUp != null)
        {
            Breed.Instance().Create("AtkUp", PreAtkUp);
            _atkUpPool = Breed.Instance().Get("AtkUp");
            _atkUpPool.Preload(NumAtkUp, gameObject, default(Vector3));
        }
        if (PreHpCurrent != null)
        {
            Breed.Instance().Create("HpCurrent", PreHpCurrent);
            _hpCurrentPool = Breed.Instance().Get("HpCurrent");
            _hpCurrentPool.Preload(NumHpCurrent, gameObject, default(Vector3));
        }
        if (PreCritical != null) {
            Breed.Instance().Create("Critical", PreCritical);
            _criticalPool = Breed.Instance().Get("Critical");
            _criticalPool.Preload(NumCritical, gameObject, default(Vector3));
        }
        if (PreCurtailDamage != null) {
            Breed.Instance().Create("CurtailDamage", PreCurtailDamage);
            _curtailDamagePool = Breed.Instance().Get("CurtailDamage");
            _curtailDamagePool.Preload(NumCurtailDamage, gameObject, default(Vector3));
        }
        if (PreIceBuff != null) {
            Breed.Instance().Create("IceBuff", PreIceBuff);
            _iceBuffPool = Breed.Instance().Get("IceBuff");
            _iceBuffPool.Preload(NumIceBuff, gameObject, default(Vector3));
        }
        if (PreDeath != null) {
            Breed.Instance().Create("Death", PreDeath);
            _deathPool = Breed.Instance().Get("Death");
            _deathPool.Preload(NumDeath, gameObject, default(Vector3));
        }
        if (PreAtkSpeed != null) {
            Breed.Instance().Create("AtkSpeed", PreAtkSpeed);
            _atkSpeedPool = Breed.Instance().Get("AtkSpeed");
            _atkSpeedPool.Preload(NumAtkSpeed, gameObject, default(Vector3));
        }
    }

    /// <summary>
    /// Mirrors Setupnewthing: a null field here means its prefab was missing, so that pool was
    /// never built.
    /// </summary>
    void Clearnewthing()
    {
        if(_atkUpPool !=null)
        {
            _atkUpPool.Clear();
        }
        if (_hpCurrentPool != null) {
            _hpCurrentPool.Clear();
        }
        if (_criticalPool!=null) {
            _criticalPool.Clear();
        }
        if (_curtailDamagePool != null) {
            _curtailDamagePool.Clear();
        }
        if (_iceBuffPool != null) {
            _iceBuffPool.Clear();
        }
        if (_deathPool != null) {
            _deathPool.Clear();
        }
        if (_atkSpeedPool != null) {
            _atkSpeedPool.Clear();
        }
    }
}
