/*
 * Acts as a battlefield trigger marker that decides, when a hero tagged CheckTag touches it,
 * whether that hero fights or the marker advances. For a living hero, TryMoveSelf checks the
 * opposing side: for the player side, whether the enemy team has a row-2 hero; for the other side,
 * whether the player team has a row-1 hero. If that row is absent, the marker steps 5 units onward
 * and flags MiddleManager.HasMove. Otherwise the hero enters Attack, skills are enabled, the hero
 * stops advancing, and on the player side its cooldown check runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiddleControl : MonoBehaviour {
    public GameManager GameManager;
    public MiddleManager MiddleManager;
    public Transform Transform;
    public bool Mover;
	private bool _isPlayer;

	public string CheckTag;

    void Start() {
		// Only the exact tag "Player" selects the player branches, here and in TryMoveSelf and
		// MoveSelf.
		if (CheckTag == "Player") {
			_isPlayer = true;
		}
        Transform = base.transform;
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
        // The MiddleManager must sit on this object's grandparent, or later HasMove writes throw.
        MiddleManager = Transform.parent.parent.GetComponent<MiddleManager>();
	}
	void OnTriggerEnter(Collider o) {
		if (o.gameObject.CompareTag(CheckTag)) {
			// The shared footstep sound stops on every matching entry, before the death check, so
			// it stops even for a dead hero.
			AudioController.Stop("Attack_foodstep",AudioTool.soundVolume);//全局脚步声
			HeroManager heroManager = o.GetComponent<HeroManager>();
            // The entering collider must carry a HeroManager, or this State access throws.
            if (heroManager.State == HeroManager.MyState.Die) {
                return;
            }
            else if (TryMoveSelf(heroManager)) {
                MoveSelf();
            } else {
                heroManager.State = HeroManager.MyState.Attack;
				GameManager.SkillCanUse = true;
                BaseModeSendMs(heroManager);
                SureNoMove(heroManager);
				if (_isPlayer) {
					heroManager.TryCdReady();
				}
            }
        }
	}

	private void SureNoMove(HeroManager heroManager)
	{
		heroManager.CanGoFight = false;
	}
	void NormalAction(HeroManager heroManager)  {
        MakeChangeToAttackState(heroManager);
    }
    void PvpAction(HeroManager heroManager)  {

    }
    /// <summary>
    /// When Wave is above 0, it also runs StateChangeCheck on every player hero, walking the list
    /// from the last index down.
    /// </summary>
    void InfinitiAction(HeroManager heroManager)  {
        MakeChangeToAttackState(heroManager);
        //无限玩法里面的我方过去一个之后触发下一个
        if (GameManager.Wave > 0) {
            for (int i = GameManager.TeamMainManager.PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--) {
                //playerHero idle
                GameManager.TeamMainManager.PlayerTeamManager.MyHeros[i].StateChangeCheck();
            }
        }
    }

	/// <summary>
	/// For every other hero in the same team whose Row equals this hero's Row, sets the hero to
	/// Idle and stops its movement. Each one's StateChangeCheck then runs after its own random
	/// delay of 0 to 1 s.
	/// </summary>
	void MakeChangeToAttackState(HeroManager hero) {		
		List<HeroManager> heros = hero.RoleData.Team.MyHeros;
		for (int i = 0; i < heros.Count; i++) {	
			if (hero == heros[i]) { 
				continue;
			}
			if (hero.RoleData.Row == heros[i].RoleData.Row) {
				//触发一个行里的战士进入攻击状态
				heros[i].State = HeroManager.MyState.Idle;
				heros[i].NeedMove =false;
				StartCoroutine(WaitToAttack(heros[i]));
			}
		}
    }

    IEnumerator WaitToAttack(HeroManager hero) {
        float randomTime =  Random.Range(0f,1f) ;
          yield return new WaitForSeconds(randomTime);
		hero.StateChangeCheck();
    }
    void BaseModeSendMs(HeroManager heroManager)  {

    }

    bool CheckEnemyHasTeamRow2(HeroManager heroManager)  {
        var HeroEnemyTeam = heroManager.RoleData.Team.CurentEnemyTeam;
        if (HeroEnemyTeam.HasRow2Hero) {
            return true;
        }
        return false;
    }
    bool CheckPlayerHasRow1(HeroManager heroManager)  {
        var HeroTeam = heroManager.RoleData.Team.TeamMainManager.PlayerTeamManager;
        if (HeroTeam.HasRow1Hero) {
            return true;
        }
        return false;
    }

    void PlayerMove() {
        Transform.localPosition = new Vector3(Transform.localPosition.x + 5, Transform.localPosition.y, Transform.localPosition.z);
    }
    void EnemyMove() {
        Transform.localPosition = new Vector3(Transform.localPosition.x - 5, Transform.localPosition.y, Transform.localPosition.z);
    }
    /// <summary>
    /// Example: with CheckTag "Player" and the enemy's HasRow2Hero true, this returns false and the
    /// hero fights. With HasRow2Hero false, it returns true and the marker moves instead.
    /// </summary>
    bool TryMoveSelf(HeroManager heroManager)  {
        if (CheckTag == "Player") {
            if (CheckEnemyHasTeamRow2(heroManager)) {
                return false;
            }
        } else  {
            if (CheckPlayerHasRow1(heroManager)) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// This moves this marker's own transform. It does not move MiddleManager's Player or Enemy
    /// transforms, though it sets the manager's HasMove flag.
    /// </summary>
    void MoveSelf() {
        MiddleManager.HasMove = true;
        if (CheckTag == "Player") {
            PlayerMove();
        } else  {
            EnemyMove();
        }
    }
}
