/*
 * Turns on one weather or ambient particle object at scene start, chosen by the current enemy
 * formation's chapter. Nothing is enabled when there is no current formation or its stage is below
 * 6. Chapters 1 and 6 show leaves, 2 rain, 3 sakura, 4 the fly effect, 7 dust and 8 small fire.
 * Chapter 5, chapters 9 through 18 and any other value show nothing. Each method that enables an
 * effect does nothing when its reference is unassigned.
 */
using UnityEngine;

public class EnvironmentOp : MonoBehaviour
{
    public GameObject RainEffect;
    public GameObject SnowEffect;
    public GameObject LeafEffect;
    public GameObject SnowHeavyEffect;
    public GameObject SnowMediumEffect;
    public GameObject SakuraEffect;
    public GameObject FlyEffect;
    public GameObject DustEffect;
    public GameObject LittleFireEffect;

    void Start()
    {
        if (DataSource.CurrentEnemyZhen == null)
        {
            return;
        }
        // For example, stage 5 of chapter 2 shows no rain, while stage 6 of chapter 2 does.
        if (DataSource.CurrentEnemyZhen.Stage < 6)
        {
            return;
        }

        switch (DataSource.CurrentEnemyZhen.Chapter)
        {
            case 1:
                this.Go_Leaf();
                break;
            case 2:
                this.Go_Rain();
                break;
            case 3:
                this.Go_Sakura();
                break;
            case 4:
                this.Go_Fly();
                break;
            case 5:

                break;
            case 6:
                this.Go_Leaf();
                break;
            case 7:
                this.Go_Dust();
                break;
            case 8:
                this.Go_LittleFire();
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
        }
    }

    private void Go_Rain()
    {
        if (RainEffect != null)
        {
            RainEffect.SetActive(true);
        }
    }

    private void Go_Snow()
    {
        if (SnowEffect != null)
        {
            SnowEffect.SetActive(true);
        }
    }

    private void Go_SnowHeavy()
    {
        if (SnowHeavyEffect != null)
        {
            SnowHeavyEffect.SetActive(true);
        }
    }

    private void Go_Leaf()
    {
        if (LeafEffect != null)
        {
            LeafEffect.SetActive(true);
        }
    }

    private void Go_Sakura()
    {
        if (SakuraEffect != null)
        {
            SakuraEffect.SetActive(true);
        }
    }

    private void Go_Fly()
    {
        if (FlyEffect != null)
        {
            FlyEffect.SetActive(true);
        }
    }

    private void Go_Dust()
    {
        if (DustEffect != null)
        {
            DustEffect.SetActive(true);
        }
    }
    private void Go_LittleFire()
    {
        if (LittleFireEffect != null)
        {
            LittleFireEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Turns off rain, snow, heavy snow, leaves, sakura and fly. All six references must be
    /// assigned, since each is used directly. Dust, medium snow and small fire are left as they
    /// are.
    /// </summary>
    private void Go_None()
    {
        RainEffect.SetActive(false);
        SnowEffect.SetActive(false);
        SnowHeavyEffect.SetActive(false);
        LeafEffect.SetActive(false);
        SakuraEffect.SetActive(false);
        FlyEffect.SetActive(false);
    }
}
