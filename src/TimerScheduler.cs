using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Millisecond timer queue on Time.realtimeSinceStartup; Tick fires each timer whose time has passed,
/// then again every interval while it has repeats left.
/// </summary>
public static class TimerScheduler
{
    class Timer
    {
        public uint id;
        public float due;
        public int interval;
        public int repeat;
        public Action callback;
    }

    static readonly List<Timer> timers = new List<Timer>();
    static uint nextId;

    public static uint AddTimer(int ms, int repeat, Action callback)
    {
        Timer timer = new Timer { id = ++nextId, due = Time.realtimeSinceStartup * 1000f + ms, interval = ms, repeat = repeat, callback = callback };
        timers.Add(timer);
        return timer.id;
    }

    public static void RemoveTimer(uint id)
    {
        timers.RemoveAll(t => t.id == id);
    }

    public static void Tick()
    {
        float now = Time.realtimeSinceStartup * 1000f;
        foreach (Timer timer in timers.ToArray())
        {
            if (now < timer.due || !timers.Contains(timer))
            {
                continue;
            }
            if (timer.repeat-- > 0)
            {
                timer.due += timer.interval;
            }
            else
            {
                timers.Remove(timer);
            }
            timer.callback();
        }
    }
}
