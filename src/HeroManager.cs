using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero on the battlefield: holds its parts (RoleData, DataManager, skills, AI, model) and runs
/// its state: walking up, attacking its target at its attack rate, being hurt, casting its skill,
/// dying and winning. The static lists hold the heroes of each side once they are set up; the
/// teams (TeamManager.MyHeros) use these same lists, and a dead hero leaves them.
/// </summary>
public class HeroManager : MonoBehaviour {

    public static List<HeroManager> PlayerHeros = new List<HeroManager>();
    public static List<HeroManager> Enemy1Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy2Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy3Heros = new List<HeroManager>();

    public enum MyState {
        Idle,
        Walk,
        Attack,
        Hurt,
        Skill,
        Die,
        Win,
        AdjustPos,
    }

    public GameManager GameManager;
    public RoleData RoleData;
    public DataManager DataManager;
    public AttackEffectCreator AttackEffectCreator;
    public TargetSelect TargetSelect;
    public HeroAiManager HeroAiManager;
    public ModelManager ModelManager;
    public GameObject BloodBarOp;
    public GameObject MyModel;
    public SkeletonAnimation MySkeletonAnimation;
    public GameObject GameObject;
    public Transform Transform;
    public List<HeroManager> SkillTargets = new List<HeroManager>();
    /// <summary>True while the hero may walk up to the enemy; cleared when it reaches the front.</summary>
    public bool CanGoFight;
    public bool NeedMove;

    private MyState _state = MyState.Idle;
    private SkillManager _skillManager;
    private BuffManager _buffManager;
    private HeroManager _adjustTarget;
    private Vector3 _adjustFrom;
    private string _animation;
    private Coroutine _attack;

    void Awake() {
        GameObject = gameObject;
        Transform = transform;
        // A hero prefab brings all its parts; a bare object gets them here, each after the parts
        // its Awake looks up.
        RoleData = Need<RoleData>(GameObject);
        AttackEffectCreator = Need<AttackEffectCreator>(GameObject);
        TargetSelect = Need<TargetSelect>(GameObject);
        DataManager = Need<DataManager>(GameObject);
        _skillManager = Need<SkillManager>(GameObject);
        HeroAiManager = Need<HeroAiManager>(GameObject);
        _buffManager = Need<BuffManager>(GameObject);

        if (MySkeletonAnimation == null) {
            MySkeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        }
        if (MySkeletonAnimation == null) {
            Transform model = Transform.Find("Model");
            if (model == null) {
                model = new GameObject("Model").transform;
                model.parent = Transform;
                model.localPosition = Vector3.zero;
            }
            MySkeletonAnimation = Need<SkeletonAnimation>(model.gameObject);
        }
        if (MyModel == null) {
            MyModel = MySkeletonAnimation.gameObject;
        }
        ModelManager = Need<ModelManager>(MyModel);
        ModelManager.Hero = MyModel;
        ModelManager.HeroManager = this;

        if (BloodBarOp == null) {
            Transform bar = Transform.Find("BloodBar");
            if (bar == null) {
                bar = new GameObject("BloodBar").transform;
                bar.parent = Transform;
            }
            BloodBarOp = bar.gameObject;
        }
    }

    static T Need<T>(GameObject go) where T : Component {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary>
    /// Called by GameSetup once the hero's data and skills are set: fills the hit points, puts the
    /// hero in its side's list and sets up its parts.
    /// </summary>
    public void Setup() {
        if (RoleData.Hp <= 0) {
            RoleData.Hp = RoleData.HpMax;
        }
        if (RoleData.AttackRate_Use <= 0) {
            RoleData.AttackRate_Use = RoleData.AttackRate_Base > 0 ? RoleData.AttackRate_Base : 1;
        }
        List<HeroManager> side = SideList();
        if (side != null && !side.Contains(this)) {
            side.Add(this);
        }
        if (RoleData.Team != null) {
            RoleData.Team.HeroJoined();
        }
        ModelManager.Setup();
        DataManager.Setup();
        TargetSelect.Setup();
        _skillManager.Setup();
        HeroAiManager.Setup();
        _buffManager.Setup();

        BloodBarOp bar = Need<BloodBarOp>(BloodBarOp);
        if (bar.UiSlider == null) bar.UiSlider = Need<UISlider>(BloodBarOp);
        if (bar.MyTweenAlpha == null) bar.MyTweenAlpha = Need<TweenAlpha>(BloodBarOp);
        bar.Setup(RoleData, this);

        SetupSetAnimationEvent(MySkeletonAnimation);
        _state = MyState.Idle;
        Play("Idle", true);
    }

    List<HeroManager> SideList() {
        if (CompareTag("Player")) {
            return PlayerHeros;
        }
        switch (RoleData.Wave) {
            case 1: return Enemy1Heros;
            case 2: return Enemy2Heros;
            case 3: return Enemy3Heros;
        }
        return null;
    }

    public MyState State {
        get { return _state; }
        set {
            // The dead stay dead; only TeamManager.TeamRevive brings a hero back.
            if (_state == MyState.Die) {
                return;
            }
            MyState old = _state;
            _state = value;
            if (value != MyState.Attack && _attack != null) {
                StopCoroutine(_attack);
                _attack = null;
            }
            switch (value) {
                case MyState.Idle:
                    NeedMove = false;
                    Play("Idle", true);
                    break;
                case MyState.Walk:
                    CanGoFight = true;
                    NeedMove = true;
                    Play("Walk", true);
                    break;
                case MyState.Attack:
                    NeedMove = false;
                    CanGoFight = false;
                    if (_attack == null) {
                        _attack = StartCoroutine(AttackLoop());
                    }
                    break;
                case MyState.Hurt:
                    if (old == MyState.Skill) {
                        // A hit does not break a skill in progress.
                        _state = old;
                        return;
                    }
                    Play("Hurt", false);
                    break;
                case MyState.Skill:
                    SkillGo();
                    break;
                case MyState.Die:
                    DoDie();
                    break;
                case MyState.Win:
                    NeedMove = false;
                    Play("Win", true);
                    break;
                case MyState.AdjustPos:
                    _adjustFrom = Transform.localPosition;
                    NeedMove = true;
                    Play("Walk", true);
                    break;
            }
        }
    }

    /// <summary>
    /// Decides what a living hero does next: idle once the fight is over, attack when an enemy is
    /// within reach, keep walking while it may go on, else wait.
    /// </summary>
    public void StateChangeCheck() {
        if (_state == MyState.Die) {
            return;
        }
        if (GameManager != null && (GameManager.GameOver || GameManager.GameWin)) {
            State = MyState.Idle;
            return;
        }
        if (NearestEnemy(Reach()) != null) {
            State = MyState.Attack;
        } else if (CanGoFight) {
            State = MyState.Walk;
        } else {
            State = MyState.Idle;
        }
    }

    /// <summary>
    /// A player hero that reaches the front starts its skill cooldown on its portrait seat.
    /// </summary>
    public void TryCdReady() {
        if (RoleData.UiSeat != null && RoleData.UiSeat.UiState == UISeat.State.None) {
            RoleData.UiSeat.UiState = UISeat.State.CdRun;
        }
    }

    /// <summary>
    /// The hero that moves back to its seat after this one has (GameManager chains them left to
    /// right); null marks the last of the chain.
    /// </summary>
    public void GetAdjustTarget(HeroManager next) {
        _adjustTarget = next;
    }

    public void SetModelScale(float scale) {
        Transform.localScale = Transform.localScale * scale;
    }

    public void Skill_SetScale(float scale) {
        MyModel.transform.localScale = MyModel.transform.localScale * scale;
    }

    /// <summary>
    /// Enemies of later fights wait hidden until their team opens.
    /// </summary>
    public void TeamCloseAnimation() {
        MyModel.SetActive(false);
    }

    public void BuffAffect_AddIce() {
        ModelManager.TimeScale = 0;
    }

    public void BuffAffect_ClearIce() {
        ModelManager.TimeScale = RoleData.AnimationSpeed_Use;
    }

    /// <summary>
    /// Listens to the skeleton's animation events: the hit of an attack or a skill lands on the
    /// animation's event, and a one-shot animation's end moves the hero on.
    /// </summary>
    public void SetupSetAnimationEvent(SkeletonAnimation sk) {
        if (sk == null || sk.state == null) {
            return;
        }
        sk.state.Event -= OnAnimationEvent;
        sk.state.Event += OnAnimationEvent;
        sk.state.Complete -= OnAnimationComplete;
        sk.state.Complete += OnAnimationComplete;
    }

    void Play(string name, bool loop) {
        _animation = name;
        if (MySkeletonAnimation != null && MySkeletonAnimation.state != null) {
            MySkeletonAnimation.state.SetAnimation(0, name, loop);
        }
    }

    void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) {
        switch (_animation) {
            case "Attack":
                if (_state == MyState.Attack && IsAlive(RoleData.Target)) {
                    DataManager.HitObj(RoleData.Target);
                }
                break;
            case "Skill":
                if (_state == MyState.Skill) {
                    _skillManager.MakeEffect();
                }
                break;
        }
    }

    void OnAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
        switch (_animation) {
            case "Hurt":
                if (_state == MyState.Hurt) {
                    RoleData.isEscape = false;
                    StateChangeCheck();
                }
                break;
            case "Skill":
                if (_state == MyState.Skill) {
                    SkillEnd();
                }
                break;
            case "Die":
                _animation = null;
                GoTomb();
                break;
        }
    }

    void Update() {
        if (!NeedMove || !DataSource.AnimationTimeNor || _state == MyState.Die) {
            return;
        }
        float step = DataSource.TeamMoveSpeed * Time.deltaTime;
        if (_state == MyState.Walk && CanGoFight) {
            float dir = CompareTag("Player") ? 1 : -1;
            Transform.position = Transform.position + new Vector3(dir * step, 0, 0);
            if (NearestEnemy(Reach()) != null) {
                ReachFront();
            }
        } else if (_state == MyState.AdjustPos) {
            Transform.localPosition = Vector3.MoveTowards(Transform.localPosition, Vector3.zero, step);
            if (Transform.localPosition == Vector3.zero) {
                NeedMove = false;
                Play("Idle", true);
                _state = MyState.Idle;
                if (_adjustTarget != null && _adjustTarget != this) {
                    _adjustTarget.State = MyState.AdjustPos;
                } else if (GameManager != null) {
                    // The last hero of the chain is in place: the camera goes on and the next enemy
                    // team comes.
                    GameManager.MoveCamera();
                    GameManager.FinishAdjustTeam();
                }
            }
        }
    }

    /// <summary>
    /// Reaching the enemy: this hero attacks, and the waiting enemies it came up to answer.
    /// </summary>
    void ReachFront() {
        State = MyState.Attack;
        if (CompareTag("Player")) {
            TryCdReady();
        }
        if (RoleData.Team == null || RoleData.Team.CurentEnemyHeros == null) {
            return;
        }
        List<HeroManager> enemies = RoleData.Team.CurentEnemyHeros;
        for (int i = enemies.Count - 1; i >= 0; i--) {
            if (enemies[i].State == MyState.Idle && !enemies[i].NeedMove) {
                enemies[i].StateChangeCheck();
            }
        }
    }

    /// <summary>Fighters hit at close range, archers further, wizards furthest.</summary>
    float Reach() {
        switch (RoleData.Character) {
            case 0: return DataSource.Dis_Front;
            case 1: return DataSource.Dis_Middle;
            default: return DataSource.Dis_Back;
        }
    }

    HeroManager NearestEnemy(float reach) {
        if (RoleData.Team == null || RoleData.Team.CurentEnemyHeros == null) {
            return null;
        }
        HeroManager nearest = null;
        float best = float.MaxValue;
        foreach (HeroManager enemy in RoleData.Team.CurentEnemyHeros) {
            if (!IsAlive(enemy)) {
                continue;
            }
            float d = Mathf.Abs(enemy.Transform.position.x - Transform.position.x);
            if (d <= reach && d < best) {
                best = d;
                nearest = enemy;
            }
        }
        return nearest;
    }

    static bool IsAlive(HeroManager hero) {
        return hero != null && hero.State != MyState.Die && hero.RoleData.Hp > 0;
    }

    /// <summary>
    /// Keeps the current target while it lives, else takes the nearest living enemy.
    /// </summary>
    bool ChooseTarget() {
        if (IsAlive(RoleData.Target) && RoleData.Team.CurentEnemyHeros.Contains(RoleData.Target)) {
            return true;
        }
        RoleData.Target = NearestEnemy(float.MaxValue);
        return RoleData.Target != null;
    }

    /// <summary>
    /// One attack animation per AttackRate_Use seconds; its event deals the hit. A frozen or paused
    /// hero starts no new attack.
    /// </summary>
    IEnumerator AttackLoop() {
        while (_state == MyState.Attack) {
            if (!ChooseTarget()) {
                _attack = null;
                StateChangeCheck();
                yield break;
            }
            if (DataSource.AnimationTimeNor && Math.Abs(MySkeletonAnimation.timeScale) > 0.2f) {
                Play("Attack", false);
            }
            yield return new WaitForSeconds((float)Math.Max(0.2, RoleData.AttackRate_Use));
        }
        _attack = null;
    }

    /// <summary>
    /// The skill picks its targets by the hero's skill type, tells the team, and lands on the
    /// skill animation's event.
    /// </summary>
    void SkillGo() {
        NeedMove = false;
        ChooseTarget();
        List<HeroManager> targets = null;
        if (Enum.IsDefined(typeof(TargetSelect.SkillTypes), RoleData.SkillType)
            && (RoleData.SkillType != (int)TargetSelect.SkillTypes.CurrentEnemy || RoleData.Target != null)) {
            targets = TargetSelect.GetSkillTargets((TargetSelect.SkillTypes)RoleData.SkillType);
        }
        if (targets == null && RoleData.Target != null) {
            targets = new List<HeroManager> { RoleData.Target };
        }
        SkillTargets = targets != null ? new List<HeroManager>(targets) : new List<HeroManager>();
        if (RoleData.Team != null) {
            foreach (HeroManager partner in RoleData.Team.MyHeros) {
                if (partner != this) {
                    partner.DataManager.CheckSkillUes();
                }
            }
        }
        Play("Skill", false);
    }

    void SkillEnd() {
        if (DataManager.CheckSkillEnd != null) {
            DataManager.CheckSkillEnd(this, DataManager, RoleData, SkillTargets);
        }
        if (DataManager.SkillEndBuff != null) {
            DataManager.SkillEndBuff(this, DataManager.SkillEndProType, DataManager.SkillEndValue);
        }
        if (RoleData.UiSeat != null && RoleData.UiSeat.UiState == UISeat.State.SkillGo) {
            RoleData.UiSeat.UiState = UISeat.State.CdRun;
        }
        _state = MyState.Idle;
        StateChangeCheck();
    }

    /// <summary>
    /// The hero leaves its team; partners, enemies and the killer hear of it, and the team checks
    /// whether it has lost.
    /// </summary>
    void DoDie() {
        NeedMove = false;
        CanGoFight = false;
        CancelInvoke();
        HeroAiManager.StopAllCoroutines();
        Play("Die", false);
        Need<BloodBarOp>(BloodBarOp).BarDisappear();
        if (RoleData.UiSeat != null) {
            RoleData.UiSeat.UiState = UISeat.State.CdDie;
        }
        TeamManager team = RoleData.Team;
        if (team == null) {
            return;
        }
        team.MyHeros.Remove(this);
        foreach (HeroManager partner in team.MyHeros.ToArray()) {
            partner.DataManager.GetPartnerDieMs(this);
        }
        if (team.CurentEnemyHeros != null) {
            foreach (HeroManager enemy in team.CurentEnemyHeros.ToArray()) {
                enemy.DataManager.GetEnemyDieMs(this);
            }
        }
        if (IsAlive(RoleData.DamageSource)) {
            RoleData.DamageSource.DataManager.KillOne(this);
        }
        team.GetHeroDieMs(this);
    }

    void GoTomb() {
        if (GameManager != null && GameManager.Tomb != null) {
            Transform.parent = GameManager.Tomb;
        }
        GameObject.SetActive(false);
    }

    /// <summary>
    /// Brings a dead hero back at full hit points to its seat and team (TeamManager.TeamRevive).
    /// </summary>
    public void Revive() {
        if (_state != MyState.Die) {
            return;
        }
        GameObject.SetActive(true);
        if (RoleData.SeatManager != null) {
            Transform.parent = RoleData.SeatManager.transform;
            Transform.localPosition = Vector3.zero;
        }
        RoleData.Hp = RoleData.HpMax;
        RoleData.DamageSource = null;
        _state = MyState.Idle;
        Play("Idle", true);
        if (RoleData.Team != null && !RoleData.Team.MyHeros.Contains(this)) {
            RoleData.Team.MyHeros.Add(this);
        }
        if (RoleData.UiSeat != null) {
            RoleData.UiSeat.HeroIcon.color = Color.white;
            RoleData.UiSeat._uiState = UISeat.State.None;
            RoleData.UiSeat.UiState = UISeat.State.CdRun;
        }
    }
}
