/*
 * Applies a team's unlocked talents and their sub-talents to the heroes listed by the TeamManager
 * on the same GameObject. Setup sends each talent with negative SP, chosen by its list position,
 * to one of four OpenTalent methods, which apply a base effect and then pick one level value per
 * sub-talent. Each chosen value passes through the Talent0 to Talent3 overloads to a method that
 * changes hero stats at once, adds to a static counter, starts a repeating coroutine, or
 * subscribes handlers to hero and team events. Those handlers read the values back from the
 * underscore fields when they fire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//================================================
public class TalentSkillManager : MonoBehaviour
{
    /// <summary>
    /// Setup overwrites this with the TeamManager found on this GameObject, so a value assigned in
    /// the Inspector does not survive Setup. Every talent method below reads MyHeros through it, so
    /// a missing TeamManager makes them throw NullReferenceException.
    /// </summary>
    public TeamManager MyTeamManager;
    public SkillItem SkillItem;

    /// <summary>
    /// These fields hold the level value picked for one sub-talent each. The kill, death and
    /// team-action handlers and the ChongSheng coroutine read them at the moment they fire, not at
    /// subscription time, so overwriting a field changes every later trigger of that effect.
    /// </summary>
    public int _tiaoXi;
    public int _xiNa;
    public int _chongsheng;
    public int _shiXue;
    public int _chouHen;
    public int _kuangLuan;
    public int _fuChou;
    public int _chouShu;
    public int _liLian;
    public int _jingZhan;
    public int _shenJi;
    public int _niePan;
    /// <summary>
    /// Holds Values[0] of the talent at list index 3 once Talent3(int) runs. With TestData that
    /// value is 0.
    /// </summary>
    public int JiGaoYiChou;

    public System.Action<HeroManager, DataManager, RoleData, List<GameObject>> TalentSkillAction;

    //======================================
    List<TalentConfig> TestData()
    {

        // Builds a fixed sample of four talents, each with SP -10 and four sub-talents of five
        // levels. Passed to Setup, all four would open because their SP is negative. The list
        // order alone maps them to OpenTalent0 through OpenTalent3, so reordering the Add calls
        // changes which effect code each config drives.
        List<TalentConfig> ts = new List<TalentConfig>();

        // Index 0, handled by OpenTalent0, whose base effect ignores Values. The first
        // sub-talent's levels have SP -1, -1, 1, 1, 1, so selection stops at the first positive
        // level (index 2) and applies the previous level's value, 40. The next three sub-talents
        // resolve to 65 the same way.
        ts.Add(
            new TalentConfig
            {
                Name = "领袖魅力",
                SP = -10,
                Values = new List<int>() { 0 },
                SubTalents = new List<SubTalentConfig> 
                {    
                     new SubTalentConfig
                     {
                         Name = "勇武",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){40}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },

                     new SubTalentConfig
                     {
                         Name = "精准",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){45}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){65}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "猛力",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){45}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){65}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "统驾",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){45}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){65}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     }
                 }
            });

        // Index 1, handled by OpenTalent1, so Values[0] = 20 goes to Talent1 for every hero. Its
        // first three sub-talents have SP -1 on every level, so the last level is taken directly
        // and 53 is applied. The fourth resolves to 20.
        ts.Add(
           new TalentConfig
           {
               Name = "生生不息",
               SP = -10,
               Values = new List<int>() { 20 },
               SubTalents = new List<SubTalentConfig> 
                {    
                     new SubTalentConfig
                     {
                         Name = "调息",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){53}}, 

                         }
                     },

                     new SubTalentConfig
                     {
                         Name = "吸纳",
                         Effects = new List<SubTalentEffect> 
                         {
                               new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){53}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "重生",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){53}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "涅槃",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     }
                 }
           });

        // Index 2, handled by OpenTalent2 with base value 200. Sub-talents 0 and 1 have only
        // negative levels and yield 20. The third (SP -1, -1, -1, 1, 1) yields level 2's value,
        // 20. The fourth (first four negative, last positive) yields level 3's value, 20.
        ts.Add(
          new TalentConfig
          {
              Name = "勇者无惧",
              SP = -10,
              Values = new List<int>() { 200 },
              SubTalents = new List<SubTalentConfig> 
                {    
                     new SubTalentConfig
                     {
                         Name = "嗜血",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
 
                         }
                     },

                     new SubTalentConfig
                     {
                         Name = "仇恨",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "狂乱",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "复仇",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     }
                 }
          });

        // Index 3, handled by OpenTalent3. The first sub-talent (SP -1, -1, -1, -1, 1) resolves to
        // level 3's value, 3. The third and fourth sub-talents have a positive SP in the middle
        // but a negative last level, so the last-level check wins and their final value 20 is used
        // without looking at the levels in between.
        ts.Add(
         new TalentConfig
         {
             Name = "技高一筹",
             SP = -10,
             Values = new List<int>() { 0 },
             SubTalents = new List<SubTalentConfig> 
                {    
                     new SubTalentConfig
                     {
                         Name = "纯熟",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){2}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){3}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },

                     new SubTalentConfig
                     {
                         Name = "历练",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "精湛",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     },
                     
                     new SubTalentConfig
                     {
                         Name = "神技",
                         Effects = new List<SubTalentEffect> 
                         {
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= 1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 
                              new SubTalentEffect { SP= -1, Desc="统帅血量增加20%",Values=new List<int>(){20}}, 

                         }
                     }
                 }
         });

        return ts;
    }

    //=================================================
    public void Setup(List<TalentConfig> talents)
    {
        // This must run before any OpenTalent call, since every effect reads MyHeros through this
        // reference. Heroes added to MyHeros later miss the one-time stat changes but are included
        // by handlers, which loop over the current list each time.
        MyTeamManager = GetComponent<TeamManager>();

        // The talent's list index, not its Name, selects the effect code, and only SP below zero
        // opens a talent. Indices past 3 fall through the switch in OpenTalent and do nothing.
        // Calling Setup twice runs every stat method again and subscribes every handler a second
        // time, so each event would then run its handler twice.
        for (int i = 0; i < talents.Count; i++)
        {
            if (talents[i].SP < 0)
                OpenTalent(i, talents[i]);
        }

    }

    //===============================================
    void OpenTalent(int i, TalentConfig config)
    {
        switch (i)
        {
            case 0: OpenTalent0(config); break;
            case 1: OpenTalent1(config); break;
            case 2: OpenTalent2(config); break;
            case 3: OpenTalent3(config); break;
        }
    }

    void OpenTalent0(TalentConfig config)
    {
        // The one-argument Talent0 overload is called with 0. Unlike the other three talents, this
        // config's Values list is not passed on.
        Talent0(0);

        // A level with negative SP counts as unlocked. If a sub-talent's last level is unlocked,
        // its value is applied. Otherwise the value of the level just before the first positive
        // one is used: SP -1, -1, 1 with values 20, 40, 20 gives 40. Effects and each Values list
        // must be non-empty, or the indexing throws.
        for (int i = 0; i < config.SubTalents.Count; i++)
        {
            if (config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].SP < 0)
            {
                Talent0(i, config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].Values[0]);
            }
            else
            {
                // A positive first level breaks out of the outer loop, so no later sub-talent of
                // this talent is applied either, even one whose own levels are unlocked. If no
                // level is positive and the last is not negative (all SP zero), nothing is applied
                // for that sub-talent.
                if (config.SubTalents[i].Effects[0].SP > 0) break;

                // Starting at 1 guarantees effect j - 1 exists. Because of the break, only the
                // first positive level matters.
                for (int j = 1; j < config.SubTalents[i].Effects.Count; j++)
                {
                    if (config.SubTalents[i].Effects[j].SP > 0)
                    {
                        Talent0(i, config.SubTalents[i].Effects[j - 1].Values[0]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same level selection as OpenTalent0, but first passes the talent's own Values[0]
    /// through Talent1(int). For the second TestData entry that value is 20.
    /// </summary>
    void OpenTalent1(TalentConfig config)
    {
        Talent1(config.Values[0]);

        for (int i = 0; i < config.SubTalents.Count; i++)
        {
            if (config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].SP < 0)
            {
                Talent1(i, config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].Values[0]);
            }
            else
            {
                // As in OpenTalent0, a positive first level stops every remaining sub-talent of
                // this talent.
                if (config.SubTalents[i].Effects[0].SP > 0) break;

                for (int j = 1; j < config.SubTalents[i].Effects.Count; j++)
                {
                    if (config.SubTalents[i].Effects[j].SP > 0)
                    {
                        Talent1(i, config.SubTalents[i].Effects[j - 1].Values[0]);
                        break;
                    }
                }
            }
        }
    }

    void OpenTalent2(TalentConfig config)
    {
        // The base value goes to Talent2(int), 200 with TestData. Sub-talent selection below
        // matches OpenTalent0.
        Talent2(config.Values[0]);

        for (int i = 0; i < config.SubTalents.Count; i++)
        {
            if (config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].SP < 0)
            {
                Talent2(i, config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].Values[0]);
            }
            else
            {
                if (config.SubTalents[i].Effects[0].SP > 0) break;

                for (int j = 1; j < config.SubTalents[i].Effects.Count; j++)
                {
                    if (config.SubTalents[i].Effects[j].SP > 0)
                    {
                        Talent2(i, config.SubTalents[i].Effects[j - 1].Values[0]);
                        break;
                    }
                }
            }
        }
    }

    void OpenTalent3(TalentConfig config)
    {
        // The base value goes to Talent3(int), which stores it in JiGaoYiChou and flags every
        // hero. For an Enemy-tagged object, Talent3(int, int) then discards the results of
        // sub-talents 0 and 1.
        Talent3(config.Values[0]);

        for (int i = 0; i < config.SubTalents.Count; i++)
        {
            if (config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].SP < 0)
            {
                Talent3(i, config.SubTalents[i].Effects[config.SubTalents[i].Effects.Count - 1].Values[0]);
            }
            else
            {
                if (config.SubTalents[i].Effects[0].SP > 0) break;

                for (int j = 1; j < config.SubTalents[i].Effects.Count; j++)
                {
                    if (config.SubTalents[i].Effects[j].SP > 0)
                    {
                        Talent3(i, config.SubTalents[i].Effects[j - 1].Values[0]);
                        break;
                    }
                }
            }
        }
    }

    //===========================================
    //----- 状态免疫-------
    void Talent0(int val = 0)
    {
        // Only heroes whose RoleData.Type is 1 get the four Can flags cleared. RoleData is fetched
        // with GetComponent rather than the HeroManager's RoleData property, so it must sit on the
        // same GameObject as the HeroManager.
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            RoleData heroData = MyTeamManager.MyHeros[i].GetComponent<RoleData>();
            if (heroData.Type == 1)
            {
                heroData.CanFired = false;
                heroData.CanFrozen = false;
                heroData.CanPoisoned = false;
                heroData.CanThundered = false;
            }
        }
    }

    //---- 伤害降低值-------
    void Talent1(int val = 0)
    {
        // Every hero, whatever its Type, gets the same val through both SkillTool calls. With
        // TestData each hero gets 20 in both.
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            SkillTool.SubPhyDamagePoint(MyTeamManager.MyHeros[i], val);
            SkillTool.SubSkillDamagePoint(MyTeamManager.MyHeros[i], val);
        }
    }

    //--- 暴击增加值-------
    void Talent2(int val = 0)
    {
        // Passes val to CriticalAdd_Change for every hero, regardless of Type.
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            SkillTool.CriticalAdd_Change(MyTeamManager.MyHeros[i], val);
        }
    }

    //-------技高一筹
    void Talent3(int val = 0)
    {
        // The value is stored once before the loop. Heroes receive only the TalentSkill flag, not
        // the value itself.
        JiGaoYiChou = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            RoleData _roledata = MyTeamManager.MyHeros[i].RoleData;
            _roledata.TalentSkill = true;
        }
    }

    //===========================================
    void Talent0(int i, int val)
    {
        // The sub-talent index picks the method, following the order of SubTalents in the config.
        // Indices above 3 are ignored.
        switch (i)
        {
            case 0: YongWu(val); break;
            case 1: JingZhun(val); break;
            case 2: MengLi(val); break;
            case 3: TongJia(val); break;
        }
    }

    /// <summary>
    /// Routes sub-talents of the talent at list index 1. Index 0 adds to a static counter, 1 and 3
    /// hook events, and 2 starts a coroutine.
    /// </summary>
    void Talent1(int i, int val)
    {
        switch (i)
        {
            case 0: TiaoXi(val); break;
            case 1: XiNa(val); break;
            case 2: ChongSheng(val); break;
            case 3: NiePan(val); break;
        }
    }

    /// <summary>
    /// Routes sub-talents of index 2. All four register kill or death handlers, and ShiXue and
    /// KuangLuan do nothing in INFINITI mode.
    /// </summary>
    void Talent2(int i, int val)
    {
        switch (i)
        {
            case 0: ShiXue(val); break;
            case 1: ChouHen(val); break;
            case 2: KuangLuan(val); break;
            case 3: FuChou(val); break;
        }
    }

    /// <summary>
    /// Routes sub-talents of index 3. Cases 0 and 1 return without doing anything when this
    /// GameObject is tagged Enemy, while cases 2 and 3 apply to either side.
    /// </summary>
    void Talent3(int i, int val)
    {
        switch (i)
        {
            case 0:
                if (this.tag == "Enemy") return;
                ChunShu(val); break;
            case 1:
                if (this.tag == "Enemy") return;
                LiLian(val); break;
            case 2: JingZhan(val); break;
            case 3: ShenJi(val); break;
        }
    }
    //---- 增加血量值-------
    void YongWu(int val)
    {
        // Applied once at setup. Only heroes with Type 1 get val through HpMax_Change.
        foreach (HeroManager heroManager in MyTeamManager.MyHeros)
        {
            RoleData heroData = heroManager.RoleData;
            if (heroData.Type == 1)
            {
                SkillTool.HpMax_Change(heroManager, val);
            }
        }
    }

    //--- 暴击增加值-------
    void JingZhun(int val)
    {
        // Same Type 1 filter as YongWu, passing val to Critical_Change.
        foreach (HeroManager heroManager in MyTeamManager.MyHeros)
        {
            RoleData heroData = heroManager.RoleData;
            if (heroData.Type == 1)
            {
                SkillTool.Critical_Change(heroManager, val);
            }
        }
    }

    //---- 攻击力增加-------
    void MengLi(int val)
    {
        // Same Type 1 filter, passing val to ATK_ChangePoint.
        foreach (HeroManager heroManager in MyTeamManager.MyHeros)
        {
            RoleData heroData = heroManager.RoleData;
            if (heroData.Type == 1)
            {
                SkillTool.ATK_ChangePoint(heroManager, val);
            }
        }
    }

    //---- 攻击力增加-------
    void TongJia(int val)
    {
        // The filter is the reverse of MengLi's. Type 1 heroes are skipped, and every other hero
        // gets val through ATK_ChangePoint.
        foreach (HeroManager heroManager in MyTeamManager.MyHeros)
        {
            RoleData heroData = heroManager.RoleData;
            if (heroData.Type == 1)
            {
                continue;
            }
            SkillTool.ATK_ChangePoint(heroManager, val);
        }
    }

    //================================
    //---调息
    void TiaoXi(int val)
    {
        // _tiaoXi only records the value. The effect is added onto the static
        // DataSource.HpRecover_WinStep, which every instance of this class shares. Two teams with
        // this sub-talent, or a second Setup, therefore add their values together, for example 53
        // + 53 = 106.
        _tiaoXi = val;
        DataSource.HpRecover_WinStep += val;
    }

    //---吸纳
    void XiNa(int val)
    {
        _xiNa = val;
        // Every hero's normal and skill kill events get the same handler, so one kill by any hero
        // triggers one full heal pass over the team.
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_XiNa;
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetSkill += Ef_XiNa;
        }
    }

    void Ef_XiNa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals every hero currently in MyHeros by _xiNa through HpRecoverHpMAXPoint, ignoring
        // which hero made the kill and the target list. With 53 and three heroes, one kill makes
        // three calls with 53.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecoverHpMAXPoint(MyTeamManager.MyHeros[i], _xiNa, false);
        }
    }

    //---重生
    void ChongSheng(int val)
    {
        _chongsheng = val;
        // The coroutine receives the MyHeros list object itself, so heroes added to or removed
        // from that list are seen on the next tick.
        StartCoroutine(SChongSheng(MyTeamManager.MyHeros));
    }

    /// <summary>
    /// Runs until the coroutine is stopped or this component's GameObject is disabled or destroyed.
    /// </summary>
    IEnumerator SChongSheng(List<HeroManager> targets)
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            // While the game is won, over, or DataSource.AnimationTimeNor is false, the tick is
            // skipped but the loop keeps waiting, so healing resumes once the condition clears.
            // Because the wait comes first, the first heal happens no sooner than three seconds
            // after setup.
            if (MyTeamManager.GameManager.GameWin || MyTeamManager.GameManager.GameOver || !DataSource.AnimationTimeNor) continue;

            for (int i = targets.Count - 1; i >= 0; i--)
            {

                // Only heroes missing at least 20 HP are healed: with HpMax 500, Hp 485 is skipped
                // and Hp 480 is healed. Each heal also adds an HP effect buff with argument 0.
                if ((targets[i].RoleData.HpMax - targets[i].RoleData.Hp) >= 20)
                {
                    SkillTool.HpRecoverHpMAXPoint(targets[i], _chongsheng, false);
                    BuffSystem.AddBuff_EffectHp(targets[i], 0);
                }
            }
        }
    }

    //---涅槃
    void NiePan(int val)
    {
        _niePan = val;
        // Sets the team's NiePan flag and registers the handler. The handler runs only when
        // TeamManager invokes TalentNiePanAction.
        MyTeamManager.NiePan = true;
        MyTeamManager.TalentNiePanAction += Ef_NiePan;
    }

    void Ef_NiePan()
    {
        // Each time the action fires, every hero gets _niePan through both ATK_ChangePoint and
        // HpMax_Change.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i], _niePan);
            SkillTool.HpMax_Change(MyTeamManager.MyHeros[i], _niePan);
        }
    }

    //---嗜血
    void ShiXue(int val)
    {
        // In INFINITI game mode nothing is stored or subscribed, so _shiXue keeps its previous
        // value.
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI) return;

        _shiXue = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_ShiXue;
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetSkill += Ef_ShiXue;
        }
    }

    void Ef_ShiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each kill reported by any hero passes _shiXue to ATK_ChangePoint for the whole team.
        // With 20 and two kills, every hero gets two calls with 20.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i], _shiXue);
        }
    }

    //--仇恨
    void ChouHen(int val)
    {
        _chouHen = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            // Hooks CheckDie on each hero in the list at setup time. The handler then applies to
            // all heroes present when the death is reported.
            MyTeamManager.MyHeros[i].DataManager.CheckDie += Ef_ChouHen;
        }
    }

    void Ef_ChouHen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Passes _chouHen to ATK_ChangePoint for every hero still in MyHeros when the event fires.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i], _chouHen);
        }
    }

    //--狂乱
    void KuangLuan(int val)
    {
        // Skipped in INFINITI mode, like ShiXue.
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI) return;
        _kuangLuan = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal += Ef_KuangLuan;
            MyTeamManager.MyHeros[i].DataManager.CheckKillTargetSkill += Ef_KuangLuan;
        }
    }

    void Ef_KuangLuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Uses ATKS_Change rather than ATK_ChangePoint, on every hero for each kill.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(MyTeamManager.MyHeros[i], _kuangLuan);
        }
    }

    //--复仇
    void FuChou(int val)
    {
        _fuChou = val;
        for (int i = 0; i < MyTeamManager.MyHeros.Count; i++)
        {
            // The death-triggered counterpart of KuangLuan: CheckDie, not the kill events, drives
            // ATKS_Change with _fuChou.
            MyTeamManager.MyHeros[i].DataManager.CheckDie += Ef_FuChou;
        }
    }

    void Ef_FuChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(MyTeamManager.MyHeros[i], _fuChou);
        }
    }

    //--纯熟
    void ChunShu(int val)
    {
        // Stores the value in _chouShu and registers on the team's TalentChunShuAction, so the
        // effect fires only when TeamManager raises that action. This is reached only for objects
        // not tagged Enemy.
        _chouShu = val;
        MyTeamManager.TalentChunShuAction += Ef_ChunShu;
    }

    void Ef_ChunShu()
    {
        // Passes _chouShu to CdFightUpMiao for every hero.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i], _chouShu);
        }
    }
    //--历练
    void LiLian(int val)
    {
        // Uses the same kill hooks as XiNa, also only for objects not tagged Enemy.
        _liLian = val;
        foreach (HeroManager targetManager in MyTeamManager.MyHeros)
        {
            targetManager.DataManager.CheckKillTargetNormal += Ef_LiLian;
            targetManager.DataManager.CheckKillTargetSkill += Ef_LiLian;
        }
    }

    void Ef_LiLian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each kill passes _liLian to CdFightUpMiao for the whole team.
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i], _liLian);
        }
    }

    //--精湛
    void JingZhan(int val)
    {
        // Applied once at setup with no event. The field only keeps a record of the value.
        _jingZhan = val;
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.CriticalSkill_Change(MyTeamManager.MyHeros[i], _jingZhan);
        }
    }

    //--神技
    void ShenJi(int val)
    {
        // Applied once at setup through ASkill_Change for every hero then in MyHeros. No event is
        // involved.
        _shenJi = val;
        for (int i = MyTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            SkillTool.ASkill_Change(MyTeamManager.MyHeros[i], _shenJi);
        }
    }
}
