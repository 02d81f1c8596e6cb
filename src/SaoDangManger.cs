/*
 * Fills a scrolling grid with one SaoDangItem row per entry in DataSource.sandang, adding a row
 * every half second, then clears that list and calls SetTenTimeWin. The get method separately
 * computes current fatigue from the role's recorded fatigue time.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaoDangManger : MonoBehaviour
{
    public UISprite ZhanSprite;
    public GameObject PreItem; //扫荡预制
    public GameObject MyItem;
    public Transform PaTransform;
    public GameObject OneTimeWin;//一次按钮
    public GameObject TenTimeWin;//十次按钮

    void Start()
    {

    }

    /// <summary>
    /// Adds one point for every full 10 minutes of server time since RecordFatigueTime to the given
    /// fatigue, capped at MaxFatigue. Example: 35 minutes elapsed and fatigue 5 gives 35/10 = 3 by
    /// integer division, so 8; with MaxFatigue 6 it returns 6.
    /// </summary>
    public long get(long fatigue)
    {
        long srvTick = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        long time = srvTick + UIDataManager.Instance.serverTicks;
        long recordTime = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        long GetTime = (time - recordTime) / TimeSpan.FromMinutes(10).Ticks + fatigue;
        if (GetTime > UIDataManager.Instance.role.RoleInfo.MaxFatigue)
        {
            GetTime = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
        }
        return GetTime;
    }

    public void Go()
    {
        StartCoroutine(WaitGo());
    }

    /// <summary>
    /// Rows get a 1-based seat; only the first two ResList entries are shown, and a missing one
    /// reads "无".
    /// </summary>
    IEnumerator WaitGo()
    {
        for (int i = 0; i < DataSource.sandang.Count; i++)
        {
            GameObject item = Instantiate(PreItem) as GameObject;
            item.name = i.ToString();
            item.SetActive(true);
            item.transform.parent = PaTransform;
            item.transform.localScale = new Vector3(1, 1, 1);
            var sandangop = item.GetComponent<SaoDangItem>();
            sandangop.GetComponent<UIDragScrollView>().scrollView = PaTransform.GetComponent<UIScrollView>();
            sandangop.Exp.text = DataSource.sandang[i].Exp.ToString();
            sandangop.coin.text = DataSource.sandang[i].Coin.ToString();
            int tt = i + 1;
            sandangop.Seat = tt;
            sandangop.SetSprite(tt);
            sandangop.ZhanSprite.spriteName = tt.ToString();
            sandangop.Item1Label.text =
                (DataSource.sandang[i].ResList == null || DataSource.sandang[i].ResList.Count < 1) ? "无" : "获得：" + DataSource.sandang[i].ResList[0];
            sandangop.Item2Label.text =
                (DataSource.sandang[i].ResList == null || DataSource.sandang[i].ResList.Count < 2) ? "无" : "获得：" + DataSource.sandang[i].ResList[1];
            yield return new WaitForSeconds(0.5f);
            // The grid is repositioned after each half-second wait, so each row is laid out before
            // the next one is created.
            PaTransform.GetComponent<UIGrid>().repositionNow = true;
        }
        // Count is read on every pass and the list is cleared only after the last row, so it must
        // not change while this runs.
        DataSource.sandang.Clear();
        SetTenTimeWin();
    }

    //设置一次关
    public void SetOneTimeWin()
    {

    }
    //设置连续关
    public void SetTenTimeWin()
    {

    }
    //关闭10连
    public void SetOneTimeDisable()
    {

    }
    //关闭1连
    public void SetTenTimeDisable()
    {

    }
}
