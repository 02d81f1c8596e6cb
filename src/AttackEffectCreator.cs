using System.Collections;
using UnityEngine;

/// <summary>
/// The arrows of a ranged hero's plain attack (archers and wizards). Shot sends one arrow from
/// ShotPoint to the target; when it arrives the hit is rolled as a fighter's blow is (dodge,
/// critical, class advantage) and dealt to the target. The arrows come from a pool of the hero's
/// PreArrow, ArrowLoadCount of them made by PreLoardArrow; without a prefab the arrow is unseen
/// but still takes its flight time.
/// </summary>
public class AttackEffectCreator : MonoBehaviour {
    public GameObject PreArrow;
    public GameObject ShotPoint;
    public int ArrowLoadCount = 3;
    public float ArrowSpeed = 50f;

    private HeroManager _heroManager;
    private DataManager _dataManager;
    private RoleData _roleData;
    private string _poolName;
    private static int _pools;

    void Awake() {
        _heroManager = GetComponent<HeroManager>();
        _dataManager = GetComponent<DataManager>();
        _roleData = GetComponent<RoleData>();
        if (ShotPoint == null) {
            Transform point = transform.Find("ShotPoint");
            ShotPoint = point != null ? point.gameObject : gameObject;
        }
    }

    public void PreLoardArrow() {
        if (PreArrow == null || _poolName != null) {
            return;
        }
        _poolName = "A" + _roleData.HeroId + "_" + (++_pools);
        Breed.Instance().Create(_poolName, PreArrow).Preload(ArrowLoadCount, DataSource.PoolTransform != null ? DataSource.PoolTransform.gameObject : gameObject, Vector3.zero);
    }

    public void Shot(HeroManager target) {
        if (target == null || !gameObject.activeInHierarchy) {
            return;
        }
        if (_heroManager == null) _heroManager = GetComponent<HeroManager>();
        if (_dataManager == null) _dataManager = GetComponent<DataManager>();
        StartCoroutine(Fly(target));
    }

    IEnumerator Fly(HeroManager target) {
        BreedPool pool = _poolName != null ? Breed.Instance().Get(_poolName) : null;
        Vector3 from = ShotPoint.transform.position;
        GameObject arrow = pool != null ? pool.Spawn(from, Quaternion.identity, null, false) : null;
        float flight = Vector3.Distance(from, target.Transform.position) / ArrowSpeed;
        for (float t = 0; t < flight; t += Time.deltaTime) {
            if (arrow != null) {
                arrow.transform.position = Vector3.Lerp(from, target.Transform.position, t / flight);
            }
            yield return null;
        }
        if (arrow != null) {
            pool.Unspawn(arrow);
        }
        Hit(target);
    }

    void Hit(HeroManager target) {
        if (target == null || target.State == HeroManager.MyState.Die) {
            return;
        }
        HeroManager oldTarget = _roleData.Target;
        _roleData.Target = target;
        int damage = _dataManager.CriticalCheck(target, _heroManager);
        if (damage > 0) {
            if (_dataManager.CheckProFessOver()) {
                damage = _dataManager.ProfessionOver(damage);
            }
            _roleData.PassDamage = damage;
            target.DataManager.Hurt(damage, _heroManager, _roleData.IsCritical, _roleData.IsProfessOver);
            AttackEffectSystem.GoHurtEffect_Shot(target, _roleData.Character == 0 ? 1 : _roleData.Character);
        }
        if (oldTarget != null && oldTarget.State != HeroManager.MyState.Die) {
            _roleData.Target = oldTarget;
        }
    }
}
