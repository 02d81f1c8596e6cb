/*
 * Handles a limited-event victory. Tween_Treasure raises the treasure to TreasurePosY, and on
 * arrival enables its collider and loops its "A" animation. Clicking the treasure shows the exit
 * button and the award panel with experience and coins from the current enemy formation. If any
 * cards dropped, the big-card manager is filled and shown and the award panel is placed at one
 * position; otherwise it goes to the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightResultLimitWin : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject Award;
    public UILabel LabelValueGold;
    public UILabel LabelValueCoin;
    public GameObject ExitButton;
    public GameObject Treasure;
    public float TreasurePosY;
    public float TreasureMoveTime;
    public SkeletonAnimation TeasureAniOb;
    public DropBigCardsManager DropBigCardsManager;

    /// <summary>
    /// The coroutine completes within the call: the award is shown and yield break ends the
    /// iterator with no waiting.
    /// </summary>
    private IEnumerator IE_Award_Show()
    {
        int coins = DataSource.CurrentEnemyZhen.Coin;
        int exp = DataSource.CurrentEnemyZhen.Exp;
        if (TryShowCard(DataSource.DropFightCards))
        {
            this.DropBigCardsManager.SetCardsInfo();
            this.DropBigCardsManager.Go();
            this.Award.transform.localPosition = new Vector3(5000, -1500, 0);
        }
        else
        {
            this.Award.transform.localPosition = new Vector3(-2000, 1500, 0);
        }
        Award_Show(exp, coins);
        yield break;
    }

    /// <summary>
    /// Returns true exactly when at least one card dropped, so an empty list selects the no-card
    /// layout.
    /// </summary>
    private bool TryShowCard(List<DataSource.DropFightCard> cards)
    {
        if (cards.Count == 0)
        {
            return false;
        }
        return true;
    }

    public void Tween_Treasure()
    {
        this.Treasure.SetActive(true);
        LeanTween.moveLocalY(Treasure, TreasurePosY, TreasureMoveTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(FinishTween_Teasure);
    }

    private void FinishTween_Teasure()
    {
        TeasureAniOb.GetComponent<BoxCollider>().enabled = true;
        TeasureAniOb.skeleton.SetSlotsToSetupPose();
        TeasureAniOb.state.SetAnimation(0, "A", true);
    }

    private void Award_Show(int exp = 0, int coins = 0)
    {
        this.Award.SetActive(true);
        LabelValueGold.text = exp.ToString();
        LabelValueCoin.text = coins.ToString();
    }

    public void OnClick_Treasure()
    {
        this.Show_ButtonRestart();
        StartCoroutine(IE_Award_Show());
    }

    private void Show_ButtonRestart()
    {
        if(!NGUITools.GetActive(ExitButton))
        {
            this.ExitButton.SetActive(true);
        }

        
    }


    public void Exit()
    {
        this.ExitButton.SetActive(false);
        GameManager.ExitFightScence();
    }
}
