using System;
using UnityEngine;

/// <summary>
/// Countdowns to the next free draw of the gold pool (tspan3) and the famous pool
/// (famouTimeSpan1): last draw time plus the free hours, against the current server time. Zero or
/// less means the draw is free. The labels "Tab2/CardTexture/RefTime1" and
/// "Tab3/CardTexture/Sprite/RefTime2" show them.
/// </summary>
public class StoreGetCardTime : MonoBehaviour
{
    public TimeSpan tspan3;
    public TimeSpan famouTimeSpan1;

    private UILabel refTime1;
    private UILabel refTime2;

    void Start()
    {
        Transform tr = transform.Find("Tab2/CardTexture/RefTime1");
        if (tr != null) refTime1 = tr.GetComponent<UILabel>();
        tr = transform.Find("Tab3/CardTexture/Sprite/RefTime2");
        if (tr != null) refTime2 = tr.GetComponent<UILabel>();
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    void Refresh()
    {
        UIDataManager data = UIDataManager.Instance;
        if (data.role == null || data.role.RoleInfo == null) return;
        RoleInfo info = data.role.RoleInfo;
        long now = DateTime.UtcNow.Ticks - data.localTicks + data.serverTicks;
        tspan3 = new TimeSpan(info.LastGetDiamondCardTick + TimeSpan.TicksPerHour * info.GetDiamondCardFreeHour - now);
        famouTimeSpan1 = new TimeSpan(info.LastGetProbDiamodCardTick + TimeSpan.TicksPerHour * info.GetProbDiamondCardFreeHour - now);
        SetLabel(refTime1, tspan3);
        SetLabel(refTime2, famouTimeSpan1);
    }

    static void SetLabel(UILabel label, TimeSpan span)
    {
        if (label == null) return;
        label.text = span.Ticks <= 0 ? "本次免费" : string.Format("{0:00}:{1:00}:{2:00}后免费", (int)span.TotalHours, span.Minutes, span.Seconds);
    }
}
