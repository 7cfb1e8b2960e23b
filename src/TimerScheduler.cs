using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers on real time, so they keep running while timeScale is 0. Tick runs the ones that are due
/// and is called once a frame.
/// </summary>
public static class TimerScheduler
{
    private class Timer
    {
        public uint Id;
        public float Interval;
        public float Next;
        public int Remaining;
        public Action Callback;
    }

    private static readonly List<Timer> timers = new List<Timer>();
    private static uint lastId;

    /// <summary>
    /// Calls back every intervalMs milliseconds, repeat times; 0 repeats until RemoveTimer.
    /// </summary>
    public static uint AddTimer(int intervalMs, int repeat, Action callback)
    {
        Timer timer = new Timer { Id = ++lastId, Interval = intervalMs / 1000f, Remaining = repeat, Callback = callback };
        timer.Next = Time.realtimeSinceStartup + timer.Interval;
        timers.Add(timer);
        return timer.Id;
    }

    public static void RemoveTimer(uint id)
    {
        timers.RemoveAll(timer => timer.Id == id);
    }

    public static void Tick()
    {
        float now = Time.realtimeSinceStartup;
        foreach (Timer timer in timers.ToArray())
        {
            // A callback may have removed this timer already.
            if (!timers.Contains(timer) || now < timer.Next)
                continue;
            timer.Next += timer.Interval;
            if (timer.Remaining > 0 && --timer.Remaining == 0)
                timers.Remove(timer);
            timer.Callback();
        }
    }
}
