/*
 * Plays the result screens of a wave-based fight with LeanTween and Spine. A wave number is drawn
 * with digit sprites: values under 11 use one sprite, and larger values use a "10" sprite plus a
 * sprite for the rest. AnimationGo stores Wave, slides in the number label and, after Wait1,
 * slides up the treasure. Only when that tween ends does the treasure become clickable and start
 * looping its animation. OnClick_Treasure shows the exit button and counts up the rewards from the
 * config for Wave. AnimationHeadGo shrinks a tip, fades it out, moves it and fades it back in.
 * ReStart and Rest reset the objects to their start positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;


public class PlotManagerInfinite : MonoBehaviour
{
    /// <summary>
    /// Set by AnimationGo to val - 1 and used as the index into PaTaZhenConfigs. AnimationGo(3)
    /// gives Wave 2.
    /// </summary>
    public int Wave;

    public GameManager GameManager;

    public DropBigCardsManager DataDropBigCardsManager;

    public GameObject LabelsTipSingle;
    public GameObject LabelsTipDouble;

    public GameObject LabelTuPoSingle;
    public GameObject LabelTuPoDouble;

    public GameObject Treasure;
    public SkeletonAnimation TeasureAniOb;

    public GameObject Award;

    public GameObject ExitButton;

    public UILabel LabelValueExp;
    public UILabel LabelValueCoin;
    public UILabel LabelValueLiLianBi;

    public UISprite Value1;
    public UISprite Value2;
    public UISprite Value21;

    public UISprite ValueTuPo1;
    public UISprite ValueTuPo2;
    public UISprite ValueTuPo21;

    public UIPanel PanelTipSingle;
    public UIPanel PanelTipDouble;

    public float TreasurePosY;
    public float TreasureMoveTime;

    public float LabelTuPoPosY;
    public float LabelTuPoMoveTime;

    public float TipScaleTime;
    public float TipTweenTime;

    public float Wait1;
    public float Wait2;
    public float Wait3;


    void Start()
    {
        Rest();
    }


    private void Testvalue()
    {

    }

    /// <summary>
    /// Hides the widgets and puts them at their start points. The treasure goes to y = -12000 and
    /// the number labels to y = 8500, and the slides then move them to TreasurePosY and
    /// LabelTuPoPosY. The tips get scale 100, which TweenScale shrinks from.
    /// </summary>
    private void Rest()
    {
        LabelsTipSingle.SetActive(false);
        LabelsTipSingle.transform.localScale = new Vector3(100, 100, 1);
        LabelsTipSingle.transform.position = Vector3.zero;

        LabelsTipDouble.SetActive(false);
        LabelsTipDouble.transform.localScale = new Vector3(100, 100, 1);
        LabelsTipDouble.transform.position = Vector3.zero;

        ExitButton.SetActive(false);
        Treasure.SetActive(false);
        LabelTuPoSingle.SetActive(false);

        Award.SetActive(false);

        Treasure.transform.localPosition = new Vector3(0, -12000f, 0);
        LabelTuPoSingle.transform.localPosition = new Vector3(0, 8500f, 0);
        LabelTuPoDouble.transform.localPosition = new Vector3(0, 8500f, 0);

        // The treasure cannot be clicked until its slide has finished.
        TeasureAniOb.GetComponent<BoxCollider>().enabled = false;
    }

    private void Setup_Single()
    {
        LabelsTipSingle.SetActive(false);
        LabelsTipDouble.SetActive(false);

        LabelsTipSingle.transform.position = Vector3.zero;
        LabelsTipSingle.transform.localScale = new Vector3(100, 100, 1);

        Treasure.SetActive(true);
        LabelTuPoSingle.SetActive(true);

    }

    private void Setup_Double()
    {
        LabelsTipDouble.SetActive(true);
        LabelsTipDouble.SetActive(false);

        LabelsTipDouble.transform.position = Vector3.zero;
        LabelsTipDouble.transform.localScale = new Vector3(100, 100, 1);

        Treasure.SetActive(true);
        LabelTuPoDouble.SetActive(true);
    }

    /// <summary>
    /// Values under 11 use the single-sprite widgets. From 11 on, the double ones are used.
    /// </summary>
    private void Setup(int wave)
    {
        if (wave < 11)
        {
            Setup_Single();
        }
        else
        {
            Setup_Double();
        }
    }

    private void SetTuPoValue(int val)
    {
        if (val < 11)
        {
            SetTuPoValue_Single(val);
        }
        else
        {
            SetTuPoValue_Double(val);
        }
    }


    private void SetTuPoValue_Single(int val)
    {
        ValueTuPo1.spriteName = val.ToString();
        ValueTuPo1.MakePixelPerfect();
        ValueTuPo1.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
    }

    /// <summary>
    /// Example: 13 shows the "10" sprite followed by the "3" sprite, both at 1.5 times scale.
    /// </summary>
    private void SetTuPoValue_Double(int val)
    {
        var val2 = val - 10;
        ValueTuPo2.spriteName = "10";
        ValueTuPo21.spriteName = val2.ToString();
        ValueTuPo2.MakePixelPerfect();
        ValueTuPo21.MakePixelPerfect();

        ValueTuPo2.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        ValueTuPo21.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
    }

    //头部展示   
    private IEnumerator IE_AnimationGo(int val)
    {

        // Shows the widgets and sets the digits before the slide starts, so the label already
        // shows the number while it moves.
        Setup(val);
        SetTuPoValue(val);
        Tween_LabelsTuPo(val);

        yield return new WaitForSeconds(Wait1);
        Tween_Treasure();
        yield return new WaitForSeconds(Wait2);
    }

    private void TweenY_LabelsTuPoSingle()
    {
        LabelTuPoSingle.SetActive(true);

        LeanTween
            .moveLocalY(LabelTuPoSingle, LabelTuPoPosY, LabelTuPoMoveTime)
            .setEase(LeanTweenType.easeInOutQuad);
    }

    private void TweenY_LabelsTuPoDouble()
    {
        LabelTuPoDouble.SetActive(true);

        LeanTween
            .moveLocalY(LabelTuPoDouble, LabelTuPoPosY, LabelTuPoMoveTime)
            .setEase(LeanTweenType.easeInOutQuad);
    }

    private void Tween_LabelsTuPo(int wave)
    {
        if (wave < 11)
        {
            TweenY_LabelsTuPoSingle();
        }
        else
        {
            TweenY_LabelsTuPoDouble();
        }
    }


    private void TweenScale_Tip(int wave)
    {
        if (wave < 11)
        {
            TweenScale_TipSingle();
        }
        else
        {
            TweenScale_TipDouble();
        }
    }

    private void TweenScale_TipSingle()
    {
        LabelsTipSingle.SetActive(true);

        // Scales the tip from 100 down to 10, then starts the fade.
        LeanTween
        .scale(LabelsTipSingle, new Vector3(10, 10, 1), TipScaleTime)
        .setEase(LeanTweenType.easeInOutQuad)
        .setOnComplete(TweenPos_TipSingle);
    }

    private void TweenScale_TipDouble()
    {
        LabelsTipDouble.SetActive(true);

        LeanTween
        .scale(LabelsTipDouble, new Vector3(10, 10, 1), TipScaleTime)
        .setEase(LeanTweenType.easeInOutQuad)
        .setOnComplete(TweenPos_TipDouble);
    }

    private void TweenPos_TipSingle()
    {
        
        // Drives the panel alpha from 1 to 0 over 0.4 s, after a 0.4 s delay.
        LeanTween.value(gameObject, Tip_Value1, 1, 0, 0.4f)
            .setDelay(0.4f)
            .setOnComplete(RestTipSingle);
    }


    private void TweenPos_TipDouble()
    {
        LeanTween.value(gameObject, Tip_Value2, 1, 0, 0.4f)
           .setDelay(0.4f)
           .setOnComplete(RestTipDouble);
    }

    void Tip_Value1(float val)
    {
        PanelTipSingle.alpha = val;
    }
    void Tip_Value2(float val)
    {
        PanelTipDouble.alpha = val;
    }

    private void RestTipSingle()
    {
        // Moves the faded-out tip to y = 5200 and fades it back in over 0.4 s.
        LabelsTipSingle.transform.localPosition = new Vector3(0, 5200, 0);
        LeanTween.value(gameObject, Tip_Value1, 0, 1, 0.4f);
    }

    private void RestTipDouble()
    {
        LabelsTipDouble.transform.localPosition = new Vector3(0, 5200, 0);
        LeanTween.value(gameObject, Tip_Value2, 0, 1, 0.4f);
    }

 
    private void Tween_Treasure()
    {
        Treasure.SetActive(true);
        LeanTween
            .moveLocalY(Treasure, TreasurePosY, TreasureMoveTime)
            .setEase(LeanTweenType.easeInOutQuad)
            .setOnComplete(FinishTween_Teasure);
    }

    /// <summary>
    /// Turns on the click collider, resets the skeleton to its setup pose and loops animation "A"
    /// on track 0.
    /// </summary>
    private void FinishTween_Teasure()
    {
        TeasureAniOb.GetComponent<BoxCollider>().enabled = true;
        TeasureAniOb.skeleton.SetSlotsToSetupPose();
        TeasureAniOb.state.SetAnimation(0,"A",true);
    }

    /// <summary>
    /// Counts each label up from 0. Coins take 1 s, and experience and LiLianBi take 1.5 s. The
    /// shown values are truncated, so 12.9 shows as 12.
    /// </summary>
    private void Award_Show(int exp = 0, int coins = 0, int LiLianBi = 0)
    {
        Award.SetActive(true);
        LeanTween.value(gameObject, TweenLiLianBi, 0, LiLianBi, 1.5f);
        LeanTween.value(gameObject, TweenMoney, 0, coins, 1f);
        LeanTween.value(gameObject, TweenExp, 0, exp, 1.5f);
    }

    void TweenLiLianBi(float val)
    {
        int intVal = (int)val;
        LabelValueLiLianBi.text = intVal.ToString();
    }

    void TweenMoney(float val)
    {
        int intVal = (int)val;
        LabelValueCoin.text = intVal.ToString();
    }

    void TweenExp(float val)
    {
        int intVal = (int)val;
        LabelValueExp.text = intVal.ToString();
    }

    private IEnumerator IE_Award_Show()
    {
        // The config is indexed by Wave, which AnimationGo set to val - 1.
        var coins = DataSource.PaTaZhenConfigs[Wave].Coin;
        var exp = DataSource.PaTaZhenConfigs[Wave].Exp;
        var liLianBi = DataSource.PaTaZhenConfigs[Wave].Lilian;

        // When cards dropped, the big-card display runs and the award panel moves to (5000,
        // -1500). Otherwise the panel sits at (-2000, 1500).
        if (TryShowCard(DataSource.DropFightCards))
        {
            DataDropBigCardsManager.SetCardsInfo();
            DataDropBigCardsManager.Go();
            Award.transform.localPosition = new Vector3(5000f, -1500f, 0f);
        }
        else
        {
            Award.transform.localPosition = new Vector3(-2000f, 1500f, 0f);
        }

        Award_Show(exp, coins, liLianBi);

        yield break;
    }

    //增加 挑战冠军 的掉落卡
    bool TryShowCard(List<DataSource.DropFightCard> cards)
    {
        // True exactly when at least one dropped card is in the list.
        if (cards.Count == 0) return false;

        return true;
    }


    private void Show_ButtonRestart()
    {
        if (!NGUITools.GetActive(ExitButton))
        {
            ExitButton.SetActive(true);
        }
    }

    /// <summary>
    /// The same single and double split as SetTuPoValue, but these sprites use a z scale of 1.5
    /// instead of 1.
    /// </summary>
    private void SetValue(int wave)
    {

        if (wave < 11)
        {
            Value1.spriteName = wave.ToString();
            Value1.MakePixelPerfect();
            Value1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            var val = wave - 10;
            Value2.spriteName = "10";
            Value21.spriteName = val.ToString();
            Value2.MakePixelPerfect();
            Value2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

            Value21.MakePixelPerfect();
            Value21.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);



        }
    }
    //入口，当有敌人死亡时投屏使用
    public void AnimationGo(int val)
    {
        Wave = val - 1;
        StartCoroutine(IE_AnimationGo(val));
    }

 

    public void OnClick_Treasure()
    {
        Show_ButtonRestart();
        StartCoroutine(IE_Award_Show());
    }

    public void ReStart(int wave)
    {
        SetValue(wave);
        Rest();
    }

    /// <summary>
    /// Sets GameManager.InfinitiGameState to ReLoadEnemyRes and hides the exit button.
    /// </summary>
    public void Exit()
    {
        GameManager.InfinitiGameState = global::GameManager.GameInfiniti.ReLoadEnemyRes;
        ExitButton.SetActive(false);
    }

    /// <summary>
    /// Sets the digits, shows the matching tip, then starts the shrink, fade and return sequence.
    /// </summary>
    public void AnimationHeadGo(int wave)
    {
        SetValue(wave);

        if (wave < 11)
        {
          LabelsTipSingle.SetActive(true);
        }
        else
        {
            LabelsTipDouble.SetActive(true);
        }
        TweenScale_Tip(wave);
    }

}
