/*
 * Works out current fatigue: one point is regained for every ten minutes of estimated server time
 * since RecordFatigueTime, capped at MaxFatigue. Update shows the value as "current/max" and turns
 * itself off once it reaches the maximum.
 */
using UnityEngine;
using System;
public class FatigueTimer : MonoBehaviour
{
    public UILabel FatigueLabel;
    
    public static int GetCurrFatigue()
    {
        // With no role loaded, fatigue reads as 0.
        if (UIDataManager.Instance.role == null)
        {
            return 0;
        }
        int fatigue = UIDataManager.Instance.role.RoleInfo.Fatigue;
        int maxFatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
        // Fatigue above the maximum is returned unchanged, with nothing regained.
        if (fatigue > maxFatigue)
        {
            return fatigue;
        }

        // Server time is estimated as the stored server ticks plus the local time that has passed
        // since they were stored.
        long localDurationTicks = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        long serverCurrTicks = localDurationTicks + UIDataManager.Instance.serverTicks;
        long recordTime = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        // Integer division drops partial periods. For example, 35 minutes since the record gives
        // 3.
        long ticks = (serverCurrTicks - recordTime) / TimeSpan.FromMinutes(10).Ticks;
        //精力 = 当前精力 + （当前时间 - 上次更新时间） / 恢复时间
        float c = Mathf.Clamp(ticks, 0, maxFatigue - fatigue) + fatigue;
        return (int)c;
    }

    void Update()
    { 
        if (UIDataManager.Instance.role == null)
        {
            return;
        }
        int fatigue1 = GetCurrFatigue();
        if (fatigue1 >= UIDataManager.Instance.role.RoleInfo.MaxFatigue)
        {
            // The label is still written this frame, but Update stops running after this.
            enabled = false;
        }
        FatigueLabel.text = string.Format("{0}/{1}", fatigue1, UIDataManager.Instance.role.RoleInfo.MaxFatigue);
    }
}
