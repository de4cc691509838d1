// Stands in for the phone's one UI thread: its dispatcher, Silverlight's DispatcherTimer and XNA's
// GameTimer. The device runs Pass about once a frame, in real time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace System.Windows.Threading
{
    internal static class Dispatcher
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly Queue<Action> work = new Queue<Action>();
        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        internal static readonly List<Microsoft.Xna.Framework.GameTimer> GameTimers = new List<Microsoft.Xna.Framework.GameTimer>();

        internal static TimeSpan Now
        {
            get { return clock.Elapsed; }
        }

        internal static void BeginInvoke(Action action)
        {
            work.Enqueue(action);
        }

        /// <summary>
        /// Forgets the work and timers of an app that has ended, before the next one starts.
        /// </summary>
        internal static void Reset()
        {
            work.Clear();
            Timers.Clear();
            GameTimers.Clear();
        }

        /// <summary>
        /// One pass: the queued work, then the timers that are due.
        /// </summary>
        internal static void Pass()
        {
            for (int queued = work.Count; queued > 0; queued--)
                Invoke(work.Dequeue());
            foreach (DispatcherTimer timer in Timers.ToArray())
                timer.Pass();
            foreach (Microsoft.Xna.Framework.GameTimer timer in GameTimers.ToArray())
                timer.Pass();
        }

        /// <summary>
        /// Runs a handler; its exception is raised through Application.UnhandledException and then
        /// ends the app.
        /// </summary>
        internal static void Invoke(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Application.Current.OnUnhandledException(e);
                throw;
            }
        }
    }

    public class DispatcherTimer
    {
        TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = Dispatcher.Now + Interval;
            if (!Dispatcher.Timers.Contains(this))
                Dispatcher.Timers.Add(this);
        }

        public void Stop()
        {
            Dispatcher.Timers.Remove(this);
        }

        internal void Pass()
        {
            if (Dispatcher.Now < due || !Dispatcher.Timers.Contains(this))
                return;
            due = Dispatcher.Now + Interval;
            Dispatcher.Invoke(() => Tick?.Invoke(this, EventArgs.Empty));
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public class GameTimerEventArgs : EventArgs
    {
    }

    public class GameTimer
    {
        TimeSpan due;

        public TimeSpan UpdateInterval { get; set; }

        /// <summary>
        /// Raised every UpdateInterval.
        /// </summary>
        public event EventHandler<GameTimerEventArgs> Update;

        /// <summary>
        /// Raised every pass, like FrameAction.
        /// </summary>
        public event EventHandler<GameTimerEventArgs> Draw;

        public event EventHandler<EventArgs> FrameAction;

        public void Start()
        {
            due = Dispatcher.Now + UpdateInterval;
            if (!Dispatcher.GameTimers.Contains(this))
                Dispatcher.GameTimers.Add(this);
        }

        public void Stop()
        {
            Dispatcher.GameTimers.Remove(this);
        }

        internal void Pass()
        {
            if (Dispatcher.Now >= due && Dispatcher.GameTimers.Contains(this))
            {
                due = Dispatcher.Now + UpdateInterval;
                Dispatcher.Invoke(() => Update?.Invoke(this, new GameTimerEventArgs()));
            }
            if (Dispatcher.GameTimers.Contains(this))
                Dispatcher.Invoke(() => Draw?.Invoke(this, new GameTimerEventArgs()));
            if (Dispatcher.GameTimers.Contains(this))
                Dispatcher.Invoke(() => FrameAction?.Invoke(this, EventArgs.Empty));
        }
    }
}
