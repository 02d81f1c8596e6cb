/*
 * Fills the shared DataSource with hand-built battle data when the scene starts, so that a fight
 * has a player team and an enemy to read. Unity calls Awake once on the component, and the
 * inspector flag IsTest picks one of two paths. The test path sets GameManager into NORMAL mode,
 * points ResManager at a local folder and a remote URL chosen by platform, starts music, and then
 * writes a five-hero team, a three-wave enemy ZhenConfig and a list of three more ZhenConfig
 * entries. The other path writes only a six-hero team and a one-wave enemy with a different
 * roster. Every object is built fresh with object and collection initializers and handed to
 * DataSource only after it is complete.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A MonoBehaviour, so it does nothing until it is attached to a GameObject in a loaded scene. All
/// of its effect happens inside Awake. Apart from the two inspector fields it keeps no state of its
/// own; everything it builds is handed to static members of DataSource, GameManager and ResManager.
/// </summary>
public class TestFight : MonoBehaviour
{

    /// <summary>
    /// Public, so Unity serializes it and shows it in the inspector next to IsTest. ZhenConfig is
    /// the same type that MakeData and MakeShowData build for DataSource.CurrentEnemyZhen and
    /// DataSource.PaTaZhenConfigs.
    /// </summary>
    public List<ZhenConfig> Zhens;
    /// <summary>
    /// Set in the inspector before play starts. True runs the full test setup: game mode, resource
    /// paths, music and the MakeData fixtures. False runs MakeShowData alone. Awake reads the flag
    /// only once, so changing it later has no effect on this instance.
    /// </summary>
    public bool IsTest;
    
	/// <summary>
	/// Unity runs Awake once per instance, before any Start call, so the data written here is in
	/// DataSource before other components' Start methods run. Unity does not order one component's
	/// Awake against another's unless execution order is set, so code that reads DataSource in its
	/// own Awake may still see the old values.
	/// </summary>
	void Awake()
    {
        // Hides the system mouse cursor on both paths. This is the older Screen.showCursor
        // property, and the cursor stays hidden until some other code turns it back on.
        Screen.showCursor = false;
        // The two branches differ in more than their data. Only the test branch sets the game
        // mode, sets up ResManager paths and plays music, and only MakeData writes
        // DataSource.PaTaZhenConfigs.
        if (IsTest)
        {
            // Set before the resource setup and the data building, so anything that reads
            // GameManager.GAMEMODE while they run already sees NORMAL. The non-test branch never
            // writes GAMEMODE, so it keeps whatever value it had before.
            GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
            // Paths are set up before MakeData runs. As a result, InitPath has already been called
            // by the time MakeData runs or anything after Awake asks ResManager for a file.
            InitResManager();
            // Writes the test team, the current test enemy and the PaTaZhenConfigs list, in that
            // order.
            MakeData();
        }
        else
        {
            // Writes a separate six-hero team and a one-wave enemy. DataSource.PaTaZhenConfigs is
            // not assigned on this path, so it keeps any value it held before.
            MakeShowData();
        }
        

        
    }



    /// <summary>
    /// Picks a local data folder and an external resource URL based on Application.platform, then
    /// passes both to ResManager.InitPath. Every matched case builds a dataPath that ends in a
    /// slash, so a file name can be appended directly. For example, if streamingAssetsPath on
    /// Android is /base, dataPath becomes /base/. A platform outside the listed cases reaches
    /// InitPath with both strings empty.
    /// </summary>
    private void  InitResManager()
    {
        // Starts as string.Empty rather than null, so the default case, which assigns nothing,
        // still passes a non-null string to InitPath.
        string dataPath = string.Empty;
        // Same empty start as dataPath, so on an unlisted platform InitPath receives two empty
        // strings and never a null.
        string externalResPath = string.Empty;

        // Application.platform is read at run time, so each build takes exactly one branch. The
        // editor and the Windows player share a branch and therefore share their paths.
        switch (Application.platform)
        {
            // The Windows editor, the Windows player and the macOS editor fall through to one
            // shared body, so all three read from a folder under Application.dataPath. In the
            // editor that is the project's Assets folder; in a Windows build it is the player's
            // data folder next to the executable.
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXEditor:
                // For example, if Application.dataPath is /Project/Assets, dataPath becomes
                // /Project/Assets/_StreamingAssets/. The folder name starts with an underscore, so
                // it is not Unity's special StreamingAssets folder and not the path that
                // Application.streamingAssetsPath returns.
                dataPath = Application.dataPath + "/_StreamingAssets/";
                // The same external URL string appears in all three matched cases. Changing the
                // remote location means editing each copy, because no shared constant holds it.
                externalResPath =
                  "http://203.0.113.10:9999/treasureresources/ResControl/";
                break;

            // iOS uses Application.persistentDataPath, a writable per-app folder, instead of the
            // read-only app bundle used by the desktop branch.
            case RuntimePlatform.IPhonePlayer:
                // A slash is appended here as in the other branches. If persistentDataPath is
                // /app/Documents, dataPath becomes /app/Documents/.
                dataPath = Application.persistentDataPath + "/";
                // Identical to the desktop URL, so iOS and desktop builds fetch external resources
                // from the same place.
                externalResPath =
                    "http://203.0.113.10:9999/treasureresources/ResControl/";
                break;

            // Android uses Application.streamingAssetsPath. On that platform the path points
            // inside the compressed APK, so plain System.IO file reads generally cannot open files
            // there, unlike the folders chosen for the other platforms.
            case RuntimePlatform.Android:
                // With the slash appended, a file name such as a.bundle becomes
                // streamingAssetsPath/a.bundle once joined by the caller.
                dataPath = Application.streamingAssetsPath + "/";
                // The third copy of the same external URL, so all three platforms share one remote
                // source.
                externalResPath =
                     "http://203.0.113.10:9999/treasureresources/ResControl/";
                break;
            // Any platform not listed above, such as a macOS or Linux player or WebGL, leaves both
            // strings at string.Empty. InitPath is still called with them.
            default:
                break;
        }

        // Runs whichever case matched, including the default. The third argument is the constant
        // false on every platform.
        ResManager.Instance.InitPath(dataPath, externalResPath, false);
    }

    /// <summary>
    /// Builds the test fixtures and writes three DataSource members: a five-hero player team, one
    /// three-wave enemy ZhenConfig as the current enemy, and a list of three single-wave ZhenConfig
    /// entries for PaTaZhenConfigs. Every object is created fresh by initializers on each call, so
    /// a second call produces new objects with the same values and shares no instance with the
    /// first.
    /// </summary>
    private void MakeData()
    {
        // Only the test path plays music; MakeShowData has no such call. The clip is named by a
        // string and played with a second argument of 0.6f.
        AudioController.PlayMusic("Main_sound_02", 0.6f);

        // A local list that becomes DataSource.CurrentPlyaerTeam at the end. Entries are added for
        // seats 1, 2, 4, 5 and 6, with none for seat 3. Code that reads this team must not assume
        // the seats are contiguous or that list index equals seat minus one: seat 4 sits at index
        // 2.
        List<BattleConfig> teams = new List<BattleConfig>();
        // Seat 1 has a hero and a subHero, each with three HeroLevelData rows. The hero has three
        // SkillConfig objects, each with three SkillData rows. Only SkillKill sets a Name,
        // AddDelt, cooldown, target type and type. SkillVice sets nothing but LevelData, and
        // SkillCaptain adds Level = 2.
        teams.Add(new BattleConfig()
            {
                seat = 1,
                hero = new HeroConfig
                {
                    CardId = "10508",
                    _id = "0hd32c48",
                    Name = "曹操",
                    
                    lvData = new List<HeroLevelData>()
                    {
                        new HeroLevelData()
                            {
                                // The three hero rows differ in Quality (5, 6, 7) and are listed
                                // in that order. None of them sets ATKDelta or Hp_MaxDelta, so
                                // those keep the values HeroLevelData gives them on construction,
                                // unlike the subHero rows further down.
                                ATK = 400,
                                Hp_Max = 20000, 
                                Quality = 5
                            },
                        new HeroLevelData()
                            {
                                ATK = 200,
                                Hp_Max = 100, 
                                Quality = 6
                            },
                        new HeroLevelData()
                            {
                                ATK = 100,
                                Hp_Max = 600, 
                                Quality = 7
                            }
                    },
                    Dodge = 10,
                    Critical = 80,
                    CriticalAdd = 500,
                    SkillKill = new SkillConfig
                        {
                            AddDelt = new List<int>(){1,1,1},
                            Name = "偃月逆鳞裂空斩!",
                            SkillCD = 2,
                            SkillTargetType = 1,
                            SkillType = 4,
                            LevelData = new List<SkillData>()
                                {
                                   
                                    new SkillData()
                                        {
                                            // Values = {700, 5} is a collection initializer on an
                                            // existing property. It calls Add on the list the new
                                            // SkillData already holds instead of assigning a new
                                            // list, so SkillData must create that list itself, and
                                            // any items it starts with would sit ahead of 700 and
                                            // 5. Every Values in this class is written this way.
                                            Values = {700, 5}
                                        },
                                    
                                    new SkillData()
                                        {
                                            Values = {100, 100}
                                        },
                                    
                                    new SkillData()
                                        {
                                            Values = {250, 200}
                                        }
                                },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },
                        SkillVice = new SkillConfig
                        {
                            LevelData = new List<SkillData>()
                                {

                                    new SkillData
                                        {
                                            // This SkillVice sets no Level, so it keeps the value
                                            // SkillConfig gives it on construction. The
                                            // SkillCaptain below and the subHero's SkillVice both
                                            // set Level = 2. Of the three rows here, only the
                                            // third ({50, 50}) differs from the other two.
                                            Values = {5, 5}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {5, 5}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {50, 50}
                                        }
                                }
                        },
                        SkillCaptain = new SkillConfig
                        {
                            Level = 2,
                            LevelData = new List<SkillData>()
                                {
                                    new SkillData
                                        {
                                            // All three SkillCaptain rows hold the same pair {40,
                                            // 40}, so the values are the same whichever row is
                                            // read. Every hero in MakeData carries this same
                                            // captain block.
                                            Values = {40, 40}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {40, 40}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {40, 40}
                                        }
                                }
                        }

                },
                subHero = new HeroConfig()
                {
                    CardId = "30513",
                    lvData = new List<HeroLevelData>()
                                {
                                    new HeroLevelData
                                    {
                                        // subHero rows, unlike the hero rows above, set ATKDelta
                                        // and Hp_MaxDelta and leave Quality unset. Here all three
                                        // rows are identical (140, 15, 4000, 200). Besides lvData,
                                        // this subHero sets only CardId, Dodge, CriticalAdd and
                                        // SkillVice; its _id, Name, SkillKill and SkillCaptain
                                        // stay as constructed.
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    },
                                    new HeroLevelData
                                    {
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    },
                                    new HeroLevelData
                                    {
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    }
                                },
                    Dodge = 40,
                    CriticalAdd = 300,
                    SkillVice = new SkillConfig
                    {
                        Level = 2,
                        LevelData = new List<SkillData>()
                                {
                                    new SkillData{Values = {30, 30}
                                    },
                                    new SkillData{Values = {30, 30}
                                    },
                                    new SkillData{Values = {30, 30}
                                    }
                                }
                    },
                }
            }
            );

        // Compared with seat 1, seat 2's hero also sets Character = 2 and Country = 2 and uses
        // SkillType 5 instead of 4. Its subHero has CardId 30518 and adds Critical = 30.
        teams.Add(new BattleConfig()
        {
            seat = 2,
            hero = new HeroConfig()
            {
                CardId = "10509",
                _id = "12652348",
                Name = "张苞",
                Character = 2,
                Country = 2,
                lvData = new List<HeroLevelData>()
                    {
                        new HeroLevelData(){ATK = 300, Hp_Max = 10000, Quality = 5},
                        new HeroLevelData(){ATK = 200, Hp_Max = 5000, Quality = 6},
                        new HeroLevelData(){ATK = 100, Hp_Max = 600, Quality = 7}
                    },
                Dodge = 10,
                Critical = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig
                {
                    Name = "扎古光线!",
                    AddDelt = new List<int>{1,1,1},
                    SkillCD = 2,
                    SkillTargetType = 1,
                    SkillType = 5,
                    LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // As in seat 1, every SkillKill row has two numbers. Only the
                                    // first row differs between the two seats: {700, 10} here
                                    // against {700, 5} there. The other two rows are the same
                                    // {100, 100} and {250, 200}.
                                    Values = {700, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                    Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                },
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {

                            new SkillData
                                {
                                    // This SkillVice sets Level = 2 and opens with {1000, 30}, far
                                    // above seat 1's first vice row {5, 5}. Its second and third
                                    // rows match seat 1's vice rows.
                                    Values = {1000, 30}
                                },
                            
                            new SkillData
                                {
                                    Values = {5, 5}
                                },
                            
                            new SkillData
                                {
                                    Values = {50, 50}
                                }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // Identical to seat 1's SkillCaptain, including Level = 2, so
                                    // the captain data does not vary between these two seats.
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                }
                        }
                }
            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // This subHero's rows use ATKDelta 3 rather than the 15 used by the
                            // subHeroes of seats 1, 4 and 6, so its attack delta is a fifth of
                            // theirs while ATK 140 and Hp_MaxDelta 200 stay the same.
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 1,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                Critical = 30,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The subHero SkillVice is three {30, 30} rows with Level = 2.
                                    // That same block is used by every configured subHero in both
                                    // methods.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        });
        // Seat 4's hero uses the same Name string as seat 1 but a different CardId (10505) and
        // _id. It sets no Dodge and has Critical 40 with CriticalAdd 150. No entry before it takes
        // seat 3.
        teams.Add(new BattleConfig()
            {
                seat =4,
                hero = new HeroConfig
                {
                    CardId = "10505",
                    _id = "1hdc48",
                    Name = "曹操",
                    
                    lvData = new List<HeroLevelData>()
                    {
                        new HeroLevelData(){ATK = 660, Hp_Max = 12000, Quality = 5},
                        new HeroLevelData(){ATK = 200, Hp_Max = 100, Quality = 6},
                        new HeroLevelData(){ATK = 100, Hp_Max = 600, Quality = 7}
                    },
                    Critical = 40,
                    CriticalAdd = 150,
                    SkillKill = new SkillConfig
                        {
                            AddDelt = new List<int>(){1,1,1},
                            Name = "超级粘牙鱿鱼干!",
                            SkillCD = 2,
                            SkillTargetType = 1,
                            SkillType = 4,
                            LevelData = new List<SkillData>()
                                {
                                   
                                    new SkillData()
                                        {
                                            // The first SkillKill row is {1100, 10}. By seat, the
                                            // first values of the MakeData player heroes are 700,
                                            // 700, 1100, 30 and 1000 for seats 1, 2, 4, 5 and 6,
                                            // so this is the largest.
                                            Values = {1100, 10}
                                        },
                                    
                                    new SkillData()
                                        {
                                            Values = {100, 100}
                                        },
                                    
                                    new SkillData()
                                        {
                                            Values = {250, 200}
                                        }
                                },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },
                        SkillVice = new SkillConfig
                        {
                            LevelData = new List<SkillData>()
                                {

                                    new SkillData
                                        {
                                            // The vice rows copy seat 1's exactly ({5, 5}, {5, 5},
                                            // {50, 50}), and like seat 1 this vice skill sets no
                                            // Level.
                                            Values = {5, 5}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {5, 5}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {50, 50}
                                        }
                                }
                        },
                        SkillCaptain = new SkillConfig
                        {
                            Level = 2,
                            LevelData = new List<SkillData>()
                                {
                                    new SkillData
                                        {
                                            // The same {40, 40} captain rows with Level = 2 as the
                                            // seats above.
                                            Values = {40, 40}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {40, 40}
                                        },
                                    
                                    new SkillData
                                        {
                                            Values = {40, 40}
                                        }
                                }
                        }
                },
                subHero = new HeroConfig()
                {
                    CardId = "30518",
                    lvData = new List<HeroLevelData>()
                                {
                                    new HeroLevelData
                                    {
                                        // This subHero's rows match seat 1's subHero exactly (140,
                                        // 15, 4000, 200); only its CardId differs, 30518 here
                                        // against 30513 there.
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    },
                                    new HeroLevelData
                                    {
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    },
                                    new HeroLevelData
                                    {
                                        ATK = 140,
                                        ATKDelta = 15,
                                        Hp_Max = 4000,
                                        Hp_MaxDelta = 200
                                    }
                                },
                    Dodge = 40,
                    CriticalAdd = 300,
                    SkillVice = new SkillConfig
                    {
                        Level = 2,
                        LevelData = new List<SkillData>()
                                {
                                    new SkillData{Values = {30, 30}
                                    },
                                    new SkillData{Values = {30, 30}
                                    },
                                    new SkillData{Values = {30, 30}
                                    }
                                }
                    },
                }
            }
            );

        // Seat 5's hero sets Character = 1. It is the only MakeData hero whose lvData rows carry
        // ATKDelta 3 and Hp_MaxDelta 100. Its SkillKill sets no SkillTargetType, so that field
        // keeps the value SkillConfig gives it on construction, while every other MakeData player
        // SkillKill sets 1.
        teams.Add(new BattleConfig()
        {
            seat = 5,
            hero = new HeroConfig()
            {
                CardId = "10510",
                _id = "126548",
                Name = "张苞",
                Character = 1,
                lvData = new List<HeroLevelData>()
                    {
                        new HeroLevelData{ATK = 300, ATKDelta = 3, Hp_Max = 29000, Hp_MaxDelta = 100, Quality = 5},
                        new HeroLevelData{ATK = 200, ATKDelta = 3, Hp_Max = 5000, Hp_MaxDelta = 100, Quality = 6},
                        new HeroLevelData{ATK = 100, ATKDelta = 3, Hp_Max = 600, Hp_MaxDelta = 100, Quality = 7}
                    },
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig
                {
                    Name = "抖M的觉醒奥义!",
                    AddDelt = new List<int>(){1,1,1},
                    SkillCD = 2,
                    SkillType = 5,
                    LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // This first row holds three numbers, {30, 30, 10}, while
                                    // every other MakeData SkillKill row holds two. Code that
                                    // reads Values has to check Count rather than assume a fixed
                                    // length.
                                    Values = {30, 30, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                    Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {

                            new SkillData
                                {
                                    // The first vice row is {200, 5}. This vice skill sets no
                                    // Level, unlike seat 2's, which sets Level = 2.
                                    Values = {200, 5}
                                },
                            
                            new SkillData
                                {
                                    Values = {5, 5}
                                },
                            
                            new SkillData
                                {
                                    Values = {50, 50}
                                }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The captain block repeats the shared {40, 40} rows with
                                    // Level = 2.
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                }
                        }
                }
            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // The first subHero row sets Hp_Max 40000, ten times the 4000 in the
                            // next two rows. ATKDelta 3 and Critical 30 match seat 2's subHero.
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 40000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                Critical = 30,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The shared subHero vice block: three {30, 30} rows with
                                    // Level = 2.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        });

        // Seat 6's hero has CardId 30505, Character = 2, Dodge 10 and no Critical. Its SkillKill
        // is type 5 with target type 1, and its vice skill has three equal rows.
        teams.Add(new BattleConfig()
        {
            seat = 6,
            hero = new HeroConfig
            {
                CardId = "30505",
                _id = "1hdc48",
                Name = "曹操",
                Character = 2,
                lvData = new List<HeroLevelData>()
                    {
                        new HeroLevelData{ATK = 400, Hp_Max = 40000, Quality = 5},
                        new HeroLevelData{ATK = 200, Hp_Max = 100, Quality = 6},
                        new HeroLevelData{ATK = 100, Hp_Max = 600, Quality = 7}
                    },
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig
                {
                    Name = "红莲怒火!",
                    AddDelt = new List<int>(){1,1,1},
                    SkillCD = 2,
                    SkillTargetType = 1,
                    SkillType = 5,
                    LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // The first row is {1000, 10}. The second and third rows
                                    // repeat the {100, 100} and {250, 200} that every MakeData
                                    // player SkillKill shares.
                                    Values = {1000, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                    Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {

                            new SkillData
                                {
                                    // All three vice rows are {50, 50}, so this vice skill does
                                    // not vary by row, unlike seats 1, 4 and 5. It sets no Level.
                                    Values = {50, 50}
                                },
                            
                            new SkillData
                                {
                                    Values = {50, 50}
                                },
                            
                            new SkillData
                                {
                                    Values = {50, 50}
                                }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The same {40, 40} captain rows with Level = 2 again.
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                },
                            
                            new SkillData
                                {
                                    Values = {40, 40}
                                }
                        }
                }
            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // Like seat 5's subHero, the first row has Hp_Max 40000 against 4000
                            // in the next two. Here, though, ATKDelta is 15 and no Critical is
                            // set.
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 40000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The standard subHero vice block: {30, 30} three times with
                                    // Level = 2.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        });
        // Runs only after every Add above, so DataSource receives the complete five-entry team in
        // one assignment.
        DataSource.CurrentPlyaerTeam = teams;

        // The enemy for the current fight: one ZhenConfig with three HeroWaveConfig entries, kept
        // in list order. Each wave maps string keys to HeroDropConfig. Wave one has key 4, wave
        // two has keys 1, 4 and 5, and wave three has key 5. _id, Chapter, Stage, Coin, Exp and
        // Name are the same values used by the three PaTaZhenConfigs entries below.
        ZhenConfig zhen = new ZhenConfig()
        {
            _id = "1000",
            Chapter = 1,
            Coin = 4000,
            Exp = 500,
            Name = "测试数据",
            Stage = 1,
            Waves = new List<HeroWaveConfig>(){
                new HeroWaveConfig()
                {
                    // Heros is filled by a dictionary collection initializer, which calls Add for
                    // each pair. Add throws ArgumentException on a repeated key, so keys within
                    // one wave must be distinct. The same key may appear in another wave, as 4 and
                    // 5 do here.
                    Heros = new Dictionary<string, HeroDropConfig>()
                    {
                        {
                            "4",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                             _id = "9021021",
                             CardId = "40133",
                            
                             Level = 1,
                             lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max = 25000, Hp_MaxDelta = 10000, ATK = 4500, ATKDelta = 10}},
                             SkillKill = new SkillConfig
                             {
                                Name = "红莲怒火!",
                                SkillCD = 1000,
                               
                                 SkillTargetType = 14,
                             
                                 SkillType = 5,
                             
                                 LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // This enemy SkillKill reuses the rows {400, 10}, {100, 100},
                                    // {250, 200} and sets SkillCD 1000 (the player heroes use 2)
                                    // and SkillTargetType 14 (the wave-two enemies use 1), with no
                                    // AddDelt. Its single lvData row is Hp_Max 25000, Hp_MaxDelta
                                    // 10000, ATK 4500, ATKDelta 10.
                                    Values = {400, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },
                            }}
                        },
                    }
                },
                new HeroWaveConfig()
                {
                    Heros = new Dictionary<string, HeroDropConfig>()
                    {
                             {
                                "1",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "10501",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        },
                                        SkillKill = new SkillConfig
                            {
                                Name = "红莲怒火!",
                                SkillCD = 1000,
                               
                                 SkillTargetType = 1,
                             
                                 SkillType = 5,
                             
                                 LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // Wave two's key-1 enemy has one lvData row with Hp_Max 500
                                    // and ATK 50, far below wave one's 25000 and 4500. Its
                                    // SkillKill matches the wave-one skill except for
                                    // SkillTargetType 1.
                                    Values = {400, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },

                                    }
                                }
                            },
                            
                            {
                            "4",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                             _id = "9001",
                             CardId = "10501",
                            
                             Level = 1,
                             lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}},
                             SkillKill = new SkillConfig
                             {
                                Name = "红莲怒火!",
                                SkillCD = 1000,
                               
                                 SkillTargetType = 1,
                             
                                 SkillType = 5,
                             
                                 LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // Key 4 in wave two is written out in full instead of sharing
                                    // key 1's object. Its values, including _id 9001 and CardId
                                    // 10501, match key 1 field for field.
                                    Values = {400, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },
                            }}
                        },
                            
                            {
                                "5",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "10501",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        },
                                        SkillKill = new SkillConfig
                            {
                                Name = "红莲怒火!",
                                SkillCD = 1000,
                               
                                 SkillTargetType = 1,
                             
                                 SkillType = 5,
                             
                                 LevelData = new List<SkillData>()
                        {
                        
                            new SkillData()
                                {
                                    // Key 5 repeats key 1 again. Because each key holds its own
                                    // HeroConfig instance, editing one key's stats here leaves the
                                    // other two exactly as written.
                                    Values = {400, 10}
                                },
                            
                            new SkillData()
                                {
                                    Values = {100, 100}
                                },
                            
                            new SkillData()
                                {
                                    Values = {250, 200}
                                }
                        },
                            Desc = "技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                        },

                                    }
                                }
                            },
                    }
                },
                
                                
                new HeroWaveConfig()
                {
                    Heros = new Dictionary<string, HeroDropConfig>()
                    {
                            {
                                "5",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "10501",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                    }
                },
            }
        };
        // Wave three holds one key-5 enemy with the same stats as the wave-two enemies but no
        // SkillKill, so its SkillKill keeps the value HeroConfig gives it on construction. The
        // whole three-wave graph is built before it is handed to DataSource.
        DataSource.CurrentEnemyZhen = zhen;

        // Three more ZhenConfig entries for DataSource.PaTaZhenConfigs. Each has one wave with
        // three enemies at keys 4, 5 and 6, all with CardId 30517. All three share _id 1000,
        // Chapter 1 and Stage 1 with each other and with the current enemy, so these fields cannot
        // tell the entries apart; only list position does.
        List<ZhenConfig> zhens = new List<ZhenConfig>
            {
                new ZhenConfig()
                    {
                        // Entry 0 has Hp_Max 500, 500 and 400 for keys 4, 5 and 6. ATK 50,
                        // Hp_MaxDelta 100 and ATKDelta 10 are the same for every enemy in all
                        // three entries.
                        _id = "1000",
                        Chapter = 1,
                        Coin = 4000,
                        Exp = 500,
                        Name = "测试数据",
                        Stage = 1,
                        Waves = new List<HeroWaveConfig>(){
                    new HeroWaveConfig()
                    {
                        // These enemies set no SkillKill, unlike the current enemy's first two
                        // waves, and only the key-4 hero sets a Name. Keys 4 and 5 share _id 9001
                        // and key 6 uses 90021.
                        Heros = new Dictionary<string, HeroDropConfig>()
                        {
                            {
                                "4",
                                new HeroDropConfig()
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        Name = "你是sn",
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "5",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 500, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "6",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "90021",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 400, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                        }
                    }
                }
                    },
                new ZhenConfig()
                    {
                        _id = "1000",
                        Chapter = 1,
                        Coin = 4000,
                        Exp = 500,
                        Name = "测试数据",
                        Stage = 1,
                        Waves = new List<HeroWaveConfig>(){
                    new HeroWaveConfig()
                    {
                        // Entry 1 changes only Hp_Max: 460, 510 and 430 for keys 4, 5 and 6,
                        // against 500, 500 and 400 in entry 0.
                        Heros = new Dictionary<string, HeroDropConfig>()
                        {
                            {
                                "4",
                                new HeroDropConfig()
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        Name = "你是sn",
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 460, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "5",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 510, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "6",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "90021",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 430, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                        }
                    }
                }
                    },
                                    new ZhenConfig()
                    {
                        _id = "1000",
                        Chapter = 1,
                        Coin = 4000,
                        Exp = 500,
                        Name = "测试数据",
                        Stage = 1,
                        Waves = new List<HeroWaveConfig>(){
                    new HeroWaveConfig()
                    {
                        // Entry 2 repeats entry 1 value for value (460, 510, 430) but as new
                        // objects, so the last two entries in the list have equal content and no
                        // shared instances.
                        Heros = new Dictionary<string, HeroDropConfig>()
                        {
                            {
                                "4",
                                new HeroDropConfig()
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        Name = "你是sn",
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 460, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "5",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "9001",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 510, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                            {
                                "6",
                                new HeroDropConfig
                                {
                                    Hero = new HeroConfig
                                    {
                                        _id = "90021",
                                        CardId = "30517",
                                        
                                        Level = 1,
                                        lvData = new List<HeroLevelData>
                                        {
                                            new HeroLevelData{Hp_Max = 430, Hp_MaxDelta = 100, ATK = 50, ATKDelta = 10}
                                        }
                                    }
                                }
                            },
                        }
                    }
                }
                    }
            };
        // Assigned last, after CurrentPlyaerTeam and CurrentEnemyZhen. This is the only line in
        // the class that writes PaTaZhenConfigs, so on the non-test path it keeps its earlier
        // value.
        DataSource.PaTaZhenConfigs = zhens;
    }
        /// <summary>
        /// The non-test path. It writes a six-hero team in seats 1 to 6 and a single-wave enemy
        /// with five enemies. It sets no game mode, resource paths or music and leaves
        /// PaTaZhenConfigs alone. Unlike MakeData, it sets Level = 1 explicitly on every main hero
        /// and every enemy hero.
        /// </summary>
        private void MakeShowData()
    {
        // A local team list filled in seat order 1 through 6 with no gaps. In this team, list
        // index equals seat minus one, which is not true of MakeData's team.
        List<BattleConfig> teams = new List<BattleConfig>();
        // Seat 1 sets Type = -1, the only hero in this class that sets Type. Its subHero is a bare
        // new HeroConfig() with every field as constructed, so code that uses subHero must handle
        // an empty config as well as a filled one; seats 2 and 4 have the same empty subHero.
        teams.Add(new BattleConfig()
        {
            seat = 1,
            hero = new HeroConfig()
            {
                CardId = "40506",
                _id = "00565",
                Name = "吕布",
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=500,Hp_Max=2500,Quality=5},
                                    new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                    new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                Type = -1,
                Dodge = 10,
                Critical = 20,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="超临界星系破碎念动力!",
                                        SkillCD=2,
                                         SkillTargetType=1,
                                        IsBeiDongSkill=1,
                                        SkillType=4,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // This SkillKill sets IsBeiDongSkill = 1 and uses
                                                // the first row {300, 33}. Every enemy in this
                                                // method's enemy wave uses the same first row.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The vice rows are {50, 50} three times and no Level is set.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The captain block is the same {40, 40} rows with Level = 2 used
                                // by every main hero in both methods.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }

            },
            subHero = new HeroConfig()
        }
            );

        // Seat 2 is the only hero in this class that sets Sex (1). It also sets Character 1 and
        // Country 2. Its SkillKill leaves IsBeiDongSkill unset and uses SkillCD 8, and its subHero
        // is another empty HeroConfig.
        teams.Add(new BattleConfig()
        {
            seat = 2,
            hero = new HeroConfig()
            {
                CardId = "40501",
                _id = "0056565",
                Name = "貂蝉",
                Character = 1,
                Country = 2,
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=100,Hp_Max=2500,Quality=5},
                                    new HeroLevelData{ATK=200,Hp_Max=5000,Quality=6},
                                    new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                Sex = 1,
                Dodge = 10,
                Critical = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="哈妹哈妹哈!",
                                        SkillCD=8,
                                         SkillTargetType=1,
                                        SkillType=4,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // Rows {400, 10}, {100, 100} and {250, 200}, the
                                                // same set the MakeData enemies use.
                                                Values = {400,10}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // This vice skill sets Level = 2, unlike seat 1's, though its
                                // three {50, 50} rows are the same.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The shared captain rows.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }
            },
            subHero = new HeroConfig()
        }
            );
        // Seat 3 has Character 2 and a SkillKill of type 8 with SkillCD 13 and IsBeiDongSkill 1.
        // It is the first of three seats in this method (3, 5, 6) whose subHero is filled in, each
        // with CardId 30518.
        teams.Add(new BattleConfig()
        {
            seat = 3,
            hero = new HeroConfig()
            {
                CardId = "40509",
                _id = "00566565",
                Name = "左慈",
                Character = 2,
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=100,Hp_Max=2500,Quality=5},
                                    new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                    new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="小盆友看了把持不住!",
                                        SkillCD=13,
                                        SkillTargetType=1,
                                        IsBeiDongSkill=1,
                                        SkillType=8,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // {40, 10} is the smallest first value among this
                                                // team's SkillKill rows. By seat they are 300, 400,
                                                // 40, 400, 500 and 400.
                                                Values = {40,10}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // Equal {50, 50} vice rows with no Level set.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The shared captain rows again.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }
                

            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // The subHero's first row has Hp_Max 2500, matching the heroes'
                            // first-row 2500 in this method, while its next two rows use 4000.
                            // ATKDelta is 15.
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 2500,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The standard subHero vice block, identical to MakeData's.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        }
            );

        // Seat 4's SkillKill sets no SkillType, so it keeps the value SkillConfig gives it on
        // construction, while every other player SkillKill in this method sets one. It has SkillCD
        // 12 and IsBeiDongSkill 1, and its subHero is empty.
        teams.Add(new BattleConfig()
        {
            seat = 4,
            hero = new HeroConfig()
            {
                CardId = "40516",
                _id = "005665656",
                Name = "孟获",
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=100,Hp_Max=2500,Quality=5},
                                    new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                    new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="为你而战，我的女士!",
                                        SkillCD=12,
                                         SkillTargetType=1,
                                        IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The same three rows as seats 2 and 6.
                                                Values = {400,10}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // Equal {50, 50} vice rows with no Level set.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The shared captain rows.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }
            },
            subHero = new HeroConfig()
        }
            );
        // Seat 5 is the only hero in this method whose lvData rows set ATKDelta 3 and Hp_MaxDelta
        // 100, and its first two rows share Hp_Max 2500. Its SkillKill is type 3 with SkillCD 5
        // and IsBeiDongSkill 1.
        teams.Add(new BattleConfig()
        {
            seat = 5,
            hero = new HeroConfig()
            {
                CardId = "40510",
                _id = "0056656564",
                Name = "祝融夫人",
                Character = 1,
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=100,ATKDelta=3,Hp_Max=2500,Hp_MaxDelta=100,Quality=5},
                                    new HeroLevelData{ATK=200,ATKDelta=3,Hp_Max=2500,Hp_MaxDelta=100,Quality=6},
                                    new HeroLevelData{ATK=100,ATKDelta=3,Hp_Max=600,Hp_MaxDelta=100,Quality=7}},
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="复活吧，我的勇士!",
                                        SkillCD=5,
                                        SkillTargetType=1,
                                        IsBeiDongSkill=1,
                                        SkillType=3,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // {500, 30, 10} has three numbers where the other
                                                // rows here have two, the same shape as seat 5's
                                                // first SkillKill row in MakeData. Readers of Values
                                                // again cannot assume two entries.
                                                Values = {500,30,10}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // This vice skill sets Level = 2, and its last row drops to {50,
                                // 10}. That is the only vice row in this method that differs from
                                // {50, 50}.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 10}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The shared captain rows.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }
            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // All three subHero rows are identical (140, 3, 4000, 200), and the
                            // subHero also sets Critical 30, matching seat 2's subHero in
                            // MakeData.
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 3,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                Critical = 30,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The standard subHero vice block.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        }
            );
        // Seat 6 has Character 2 and a SkillKill of type 5 with SkillCD 15, the longest cooldown
        // in this team (2, 8, 13, 12, 5, 15 by seat). IsBeiDongSkill is not set.
        teams.Add(new BattleConfig()
        {
            seat = 6,
            hero = new HeroConfig()
            {
                CardId = "40504",
                _id = "01235",
                Name = "姜子牙",
                Character = 2,
                Level = 1,
                lvData = new List<HeroLevelData>() { 
                                    new HeroLevelData{ATK=100,Hp_Max=2500,Quality=5},
                                    new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                    new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                Dodge = 10,
                CriticalAdd = 200,
                SkillKill = new SkillConfig() 
                                    {
                                        Name="绝地超原力斩！",
                                        SkillCD=15,
                                         SkillTargetType=1,
                                        SkillType=5,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The same three rows as seats 2 and 4.
                                                Values = {400,10}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        },
                                        Desc="技能带毒debuff，对当前纵列敌人造成攻击值*150%的伤害"
                                    },
                SkillVice = new SkillConfig
                {
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // Equal {50, 50} vice rows with no Level set.
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            },
                            new SkillData
                            {
                                Values = {50, 50}
                            }
                        }
                },
                SkillCaptain = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                            {
                                // The shared captain rows.
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            },
                            new SkillData
                            {
                                Values = {40, 40}
                            }
                        }
                }
            },
            subHero = new HeroConfig()
            {
                CardId = "30518",
                lvData = new List<HeroLevelData>()
                {
                    new HeroLevelData
                        {
                            // The subHero rows are identical (140, 15, 4000, 200) and no Critical
                            // is set, unlike seat 5's subHero.
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        },
                    new HeroLevelData
                        {
                            ATK = 140,
                            ATKDelta = 15,
                            Hp_Max = 4000,
                            Hp_MaxDelta = 200
                        }
                },
                Dodge = 40,
                CriticalAdd = 300,
                SkillVice = new SkillConfig
                {
                    Level = 2,
                    LevelData = new List<SkillData>()
                        {
                            new SkillData
                                {
                                    // The standard subHero vice block, the last one in the class.
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                },
                            new SkillData
                                {
                                    Values = {30, 30}
                                }
                        }
                },
            }
        }
            );

        // Awake calls only one of the two builders, so on a given run CurrentPlyaerTeam comes from
        // this method or from MakeData, never both.
        DataSource.CurrentPlyaerTeam = teams;

        // The enemy ZhenConfig has _id 0000 and a single wave. Chapter, Stage, Coin, Exp and Name
        // match MakeData's enemy, so only _id and Waves tell the two enemies apart.
        ZhenConfig zhen = new ZhenConfig()
        {
            _id = "0000",
            Chapter = 1,
            Coin = 4000,
            Exp = 500,
            Name = "测试数据",
            Stage = 1,
            Waves = new List<HeroWaveConfig>(){
                new HeroWaveConfig()
                {
                    // Five enemies at keys 1, 2, 4, 5 and 6, with no key 3. Each has three lvData
                    // rows, unlike MakeData's single-row enemies, and only the first row sets
                    // Hp_MaxDelta and ATKDelta. Dictionary.Add rejects a repeated key, so these
                    // five must stay distinct.
                    Heros = new Dictionary<string, HeroDropConfig>()
                    {
                        {
                            "1",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                             _id = "0aa1",
                             CardId = "30513",
                             Name = "你是sn",
                             SkillKill=new SkillConfig{
                                 IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // Each enemy SkillKill sets only IsBeiDongSkill = 1
                                                // and LevelData, so Name, cooldown, type and target
                                                // type keep the values SkillConfig gives on
                                                // construction. The rows match player seat 1's
                                                // SkillKill. Key 1's first lvData row is Hp_Max
                                                // 8000, ATK 460, Quality 5, and it sets no
                                                // Character.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        }
                             },
                             Level = 1,
                                lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max=8000,Hp_MaxDelta=100,ATK=460, ATKDelta=10,Quality=5},
                                                                  new HeroLevelData{ATK=200,Hp_Max=100,Quality=5},
                                                                  new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                            }}
                        },
                        {
                            "2",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                                _id = "002201",
                                CardId = "20512",
                                SkillKill=new SkillConfig{
                                    IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The key-2 enemy sets Character = 1, and its first
                                                // row is Hp_Max 5000, ATK 350, Quality 6.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        }
                             },
                             Level = 1,
                             lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max=5000,Hp_MaxDelta=100,ATK=350, ATKDelta=10,Quality=6},
                                                                  new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                                                  new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                             Character=1
                            }}
                        },
                        {
                            "4",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                                _id = "00022d1",
                                CardId = "20321",
                                SkillKill=new SkillConfig{
                                    IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The key-4 enemy has the highest first-row ATK in
                                                // this wave (650), with Hp_Max 6500 and no Character
                                                // set.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        }
                             },
                             Level = 1,
                              lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max=6500,Hp_MaxDelta=100,ATK=650, ATKDelta=10,Quality=6},
                                                                  new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                                                  new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}}
                            }}
                        },
                        {
                            "5",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                                _id = "000sdf1",
                                CardId = "40510",
                              SkillKill= new SkillConfig{
                                  IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The key-5 enemy uses CardId 40510, the same CardId
                                                // as player seat 5 in this method. It sets Character
                                                // 1, and its first row is Hp_Max 3600, ATK 320.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        }
                              },
                              Level = 1,
                              lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max=3600,Hp_MaxDelta=100,ATK=320, ATKDelta=10,Quality=6},
                                                                  new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                                                  new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                              Character = 1
                            }}
                        },
                        {
                            "6",
                            new HeroDropConfig()
                            {
                            Hero =  new HeroConfig()
                            {
                                _id = "00xcv01",
                                CardId = "20509",
                                SkillKill=new SkillConfig{
                                    IsBeiDongSkill=1,
                                        LevelData = new List<SkillData>()
                                        {
                                            new SkillData()
                                            {
                                                // The key-6 enemy sets Character 2, and its first
                                                // row is Hp_Max 3000, ATK 500. Hp_Max across the
                                                // wave's five first rows is 8000, 5000, 6500, 3600
                                                // and 3000.
                                                Values = {300,33}
                                            },
                                            new SkillData()
                                            {
                                                Values = {100,100}
                                            },
                                            new SkillData()
                                            {
                                                Values = {250,200}
                                            }
                                        }
                             },
                             Level = 1,
                             lvData = new List<HeroLevelData>{new HeroLevelData{Hp_Max=3000,Hp_MaxDelta=100,ATK=500, ATKDelta=10,Quality=6},
                                                                  new HeroLevelData{ATK=200,Hp_Max=100,Quality=6},
                                                                  new HeroLevelData{ATK=100,Hp_Max=600,Quality=7}},
                             Character=2
                            }}
                        },
                    }
                }
                
            }
        };
        // Assigned once the wave is complete. This method writes only CurrentPlyaerTeam and
        // CurrentEnemyZhen in DataSource, and it finishes without touching PaTaZhenConfigs or any
        // ResManager or GameManager state.
        DataSource.CurrentEnemyZhen = zhen;

    }


}
