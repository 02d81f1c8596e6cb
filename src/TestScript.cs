/*
 * Builds test data on Awake and exposes it through the static Init. Eleven generated roles are
 * added to Roles, the first entry becomes role, and that entry is removed from the list.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class TestScript : MonoBehaviour
{
    /// <summary>
    /// 测试脚本初始化引用
    /// </summary>
    public static TestScript Init;

    public Role role;

    public List<Role> Roles;

    public List<HeroConfig> HeroConfigs;

    void Awake()
    {
        Init = this;
        role = new Role();
        HeroConfigs = new List<HeroConfig>();
        // Roles already set in the Inspector are kept and the generated ones are appended, so role
        // then takes the first existing entry.
        if (Roles == null)
        {
            Roles = new List<Role>();
        }
        InitRoes();
    }

    private void GetListRole()
    {
        Cmds1.RandomHelpRoles(ListRole, null);
    }

    private void ListRole(List<Role> roles)
    {
        Roles = roles;
        Debug.Log("roles.count: " + roles.Count);
    }

    /// <summary>
    /// 初始化测试角色
    /// </summary>
    private void InitRoes()
    {
        for (int i = 0; i < 11; i++)
        {
            // Rank cycles 3, 4, 5; for i = 4, Rank is 4, CardId is "C205034", the role level is 8,
            // _id is "14" and Nick is "Nick4".
            int Rank = i % 3 + 3;
            HeroConfig hero = new HeroConfig();
            hero.Level = Rank;
            hero.CardId = "C20503" + Rank;
            RoleInfo roleinfo = new RoleInfo();
            roleinfo.Level = i + i;
            roleinfo.HeadCard = hero;
            Role r = new Role();
            r._id = (i + 10).ToString();
            r.Nick = "Nick" + i;
            r.RoleInfo = roleinfo;
            Roles.Add(r);
        }
        role = Roles[0];
        Roles.RemoveAt(0);
    }
}
