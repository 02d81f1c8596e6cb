using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leader skills (统帅技). A team's leader (Type 1, or -1 for an elite enemy) raises the attack
/// and the maximum hit points of every hero of its team by the percents of its SkillDataLeader
/// (first attack, then hit points), once, as GameSetup sets the skills.
/// </summary>
public class SkillLeaderData : MonoBehaviour {

    Dictionary<int, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _leaderSkill;

    public void Setup() {
        _leaderSkill = new Dictionary<int, Action<HeroManager, DataManager, RoleData, List<HeroManager>>>();
        _leaderSkill.Add(1, TeamAtkHp);
        _leaderSkill.Add(-1, TeamAtkHp);
    }

    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLeaderSkill(HeroManager o) {
        if (_leaderSkill == null || !_leaderSkill.ContainsKey(o.RoleData.Type)) {
            return null;
        }
        return _leaderSkill[o.RoleData.Type];
    }

    void TeamAtkHp(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) {
        if (targetList == null || roleData.SkillDataLeader.Count == 0) {
            return;
        }
        int atk = roleData.SkillDataLeader[0];
        int hp = roleData.SkillDataLeader.Count > 1 ? roleData.SkillDataLeader[1] : 0;
        for (int i = targetList.Count - 1; i >= 0; i--) {
            HeroManager hero = targetList[i];
            if (atk != 0) {
                SkillTool.ATK_ChangePoint(hero, atk);
                LabelManager.Atk_up(hero);
            }
            if (hp != 0) {
                int before = hero.RoleData.HpMax;
                SkillTool.HpMax_Change(hero, hp);
                // The heroes start the fight full, so the raised maximum is filled too.
                hero.RoleData.Hp = hero.RoleData.Hp + hero.RoleData.HpMax - before;
                LabelManager.Hp_up(hero);
            }
        }
    }
}
