/*
 * Frame-driven timers. Start schedules a timer one Interval after the current Time.fixedTime and
 * adds it to a shared static list, and Stop takes it out. Update, called once per frame, fires the
 * timers that are due. SolidColorBrush only holds a packed color value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HSGameEngine.GameEngine.SilverLight
{
    public delegate void DispatcherTimerEventHandler(object sender, object e);

    /// <summary>
    /// A named timer whose due ticks are fired, at most one a frame, by Update.
    /// </summary>
    public class DispatcherTimer
    {
        private static List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        public string Name;
        public TimeSpan Interval;
        public DispatcherTimerEventHandler Tick;
        private double NextTime;

        public DispatcherTimer(string name)
        {
            Name = name;
        }

        public void Start()
        {
            NextTime = Time.fixedTime + Interval.TotalSeconds;
            Timers.Add(this);
        }

        public void Stop()
        {
            Timers.Remove(this);
        }

        public static void Update()
        {
            // Loops over a copy, so a Tick handler may Start or Stop timers without breaking the
            // loop.
            foreach (DispatcherTimer timer in Timers.ToArray())
            {
                if (Time.fixedTime >= timer.NextTime && null != timer.Tick)
                {
                    timer.Tick(timer, null);
                    // Adding Interval keeps the original schedule. Example: with a 1 s interval
                    // and the timer due at 3.0, a frame at 5.5 fires it and moves it to 4.0, so
                    // later frames fire it again until it catches up. A timer with no Tick never
                    // advances.
                    timer.NextTime += timer.Interval.TotalSeconds;
                }
            }
        }
    }

    public class SolidColorBrush
    {
        public uint Color;

        public SolidColorBrush(uint color)
        {
            Color = color;
        }
    }
}
