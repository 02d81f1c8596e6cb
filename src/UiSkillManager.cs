/*
 * Arranges this object's active children in a centered row and controls a set of skill seats:
 * stopping, starting and continuing cooldowns for all seats, enabling single seat colliders, and a
 * click queue. QueueWaitUseSkill adds a seat once and starts the QueueUseSkill coroutine only
 * while QuUseSkill is false. The coroutine clicks the head seat whenever GameManager.SkillCanUse
 * is true and clears the flag when the queue empties. ClearQueueSkill stops the coroutine, empties
 * the queue and resets the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class UiSkillManager : MonoBehaviour
{
    public Queue<UISeat> QueueSkill = new Queue<UISeat>();
    public Color DieColor;

    void Start()
    {

    }


    public float CellWidth;

    public bool QuUseSkill;

    public List<Transform> ActivedTrs;
    public void GoGrid()
    {
        gameObject.SetActive(true);
        ActivedTrs = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // Inactive children are skipped, so they take no slot in the row.
            if (!NGUITools.GetActive(child.gameObject))
                continue;
            ActivedTrs.Add(child);
        }

        // Centers the row on local x = 0: with 3 active children, Center is 1 and StartX is
        // -CellWidth, giving x of -CellWidth, 0 and CellWidth. Each child's y is reset to 0 and
        // its z is kept.
        float Center = (ActivedTrs.Count - 1f) / 2f;
        float StartX = -CellWidth * Center;
        for (int i = 0; i < ActivedTrs.Count; i++)
        {
            float Z = ActivedTrs[i].localPosition.z;
            float X = StartX + CellWidth * i;
            Vector3 Pos = new Vector3(X, 0f, Z);

            ActivedTrs[i].localPosition = Pos;

        }

    }


    public UISeat[] Seats;

    public void StopCd()
    {
        for (int i = 0; i < Seats.Length; i++)
        {
            Seats[i].StopCd();
        }
    }

    public void StartCd()
    {
        for (int i = 0; i < Seats.Length; i++)
        {
            Seats[i].UiState = UISeat.State.CdRun;
        }
    }

    public void ContinueCd()
    {

        for (int i = 0; i < Seats.Length; i++)
        {
            Seats[i].Cd_Continue();
        }

    }


    public void GoCanUse1()
    {

        // Fixed index: Seats must hold at least four entries.
        Seats[3].BoxCollider.enabled = true;
    }


    public void GoCanUse2()
    {

        Seats[0].BoxCollider.enabled = true;
    }
    public UISeat StoreSkillButton;

    public GameManager GameManager;
    public void GetTeachSkillButton(UISeat uiSeat)
    {
        StoreSkillButton = uiSeat;
    }

    public void OpenSkillButton()
    {
        StoreSkillButton.BoxCollider.enabled = true;
    }
    public void QueueWaitUseSkill(UISeat uiSeat)
    {
        UnityEngine.Debug.LogError("QueueWaitUseSkill");
        if (QueueSkill.Contains(uiSeat))
            return;
        QueueSkill.Enqueue(uiSeat);

        UnityEngine.Debug.LogError(" QueueSkill.Enqueue" + uiSeat.HeroManager.RoleData.Name);

        // A running coroutine will reach the new entry, so a second one is not started.
        if (QuUseSkill)
            return;
        QuUseSkill = true;

        StartCoroutine(QueueUseSkill());
    }

    public void ClearQueueSkill()
    {
        StopAllCoroutines();
        QueueSkill.Clear();
        QuUseSkill = false;
    }
    /// <summary>
    /// Polls every 0.1 s; the head seat is removed once its click leaves it out of CdReady (fired,
    /// or its hero died), so a press that fails keeps retrying and blocks the seats behind it.
    /// </summary>
    IEnumerator QueueUseSkill()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);


            if (GameManager.SkillCanUse)
            {
                UISeat go = QueueSkill.Peek();

                go.OnClick();

                if (go.UiState != UISeat.State.CdReady)
                {
                    QueueSkill.Dequeue();
                    UnityEngine.Debug.LogError(" QueueSkill.Dequeue" + go.HeroManager.RoleData.Name);
                }
            }


            // Checked on every tick, even when skills are blocked. Emptying the queue ends the
            // loop and lets the next enqueue restart it.
            if (QueueSkill.Count == 0)
            {
                UnityEngine.Debug.LogError(" QueueSkill.DequeueEnd");
                QuUseSkill = false;
                break;
            }


        }
    }



}
