/*
 * Keeps named countdowns in seconds on one lazily created GameObject, whose Tick first runs one
 * second after creation and then every second. AddOnTimer sets or replaces a key's count and
 * callback; GetTimerVal reads the count back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named countdowns in seconds, ticked once a second; a timer's callback runs on each of its ticks.
/// </summary>
public class TimerManager : MonoBehaviour
{
    private static TimerManager pInit = null;
    private Dictionary<string, int> mTimers = new Dictionary<string, int>();
    private Dictionary<string, Action> mEvents = new Dictionary<string, Action>();

    public static TimerManager GetInit()
    {
        if (pInit == null)
        {
            GameObject go = new GameObject("TimerManager");
            pInit = go.AddComponent<TimerManager>();
            pInit.InvokeRepeating("Tick", 1, 1);
        }
        return pInit;
    }

    public void AddOnTimer(string key, int seconds, Action onTimer)
    {
        mTimers[key] = seconds;
        mEvents[key] = onTimer;
    }

    // 剩余秒数,没有该计时为 0
    public int GetTimerVal(string key)
    {
        int val;
        return mTimers.TryGetValue(key, out val) ? val : 0;
    }

    void Tick()
    {
        // Iterates over a copy of the keys. Counts stop at 0 but entries are never removed, so
        // each callback keeps firing every second.
        foreach (string key in new List<string>(mTimers.Keys))
        {
            if (mTimers[key] > 0)
                mTimers[key]--;
            if (mEvents[key] != null)
                mEvents[key]();
        }
    }
}
