/*
 * Runs callbacks at a fixed period from a singleton that is created on first access and then hooks
 * its OnUpdate into GameStart's update list. Each period has its own callback list and elapsed
 * counter, both created on the first AddCallBack for that period. Every update adds deltaTime to
 * each counter and runs a period's callbacks once it reaches its length.
 */
using System.Collections.Generic;

/// <summary>
/// Calls registered callbacks at a fixed period, driven by GameStart's update list.
/// </summary>
public class TimerMgr
{
    public enum RepeatType
    {
        EveryFrame,
        OneSecond,
        OneMinute
    }

    private static TimerMgr instance;
    public static TimerMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimerMgr();
                GameStart.RegisterUpdateCallback(instance.OnUpdate);
            }
            return instance;
        }
    }

    private Dictionary<RepeatType, List<VoidDelegate>> callBacks = new Dictionary<RepeatType, List<VoidDelegate>>();
    private Dictionary<RepeatType, float> elapsed = new Dictionary<RepeatType, float>();

    static float Period(RepeatType type)
    {
        switch (type)
        {
            case RepeatType.OneSecond: return 1;
            case RepeatType.OneMinute: return 60;
            // EveryFrame gets 0, so its elapsed time is never below the period and its callbacks
            // run on every update.
            default: return 0;
        }
    }

    /// <summary>
    /// A callback already registered for this period is not added twice.
    /// </summary>
    public void AddCallBack(VoidDelegate callBack, RepeatType type)
    {
        if (!callBacks.ContainsKey(type))
        {
            callBacks.Add(type, new List<VoidDelegate>());
            elapsed.Add(type, 0);
        }
        if (!callBacks[type].Contains(callBack)) callBacks[type].Add(callBack);
    }

    public void RemoveCallBack(VoidDelegate callBack, RepeatType type)
    {
        if (callBacks.ContainsKey(type)) callBacks[type].Remove(callBack);
    }

    void OnUpdate(float time, float deltaTime)
    {
        // The keys are copied first, so a callback that registers a new period does not break this
        // loop.
        foreach (RepeatType type in new List<RepeatType>(callBacks.Keys))
        {
            elapsed[type] += deltaTime;
            float period = Period(type);
            if (elapsed[type] < period) continue;
            // Subtracting keeps the overshoot: 1.03 s elapsed on OneSecond leaves 0.03 s toward
            // the next call. Each period fires at most once per update, however far it has run
            // over.
            elapsed[type] = period > 0 ? elapsed[type] - period : 0;
            // The callbacks run from a copy of the list, so a callback may add or remove itself
            // while they run.
            foreach (VoidDelegate callBack in callBacks[type].ToArray()) callBack();
        }
    }
}
