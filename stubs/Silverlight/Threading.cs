// Stand-in for Silverlight 5's UI-thread dispatcher (System.Windows.Threading). Work posted to a
// DispatcherSynchronizationContext waits in its queue until Pump runs it; the plug-in host pumps
// every frame, and a test pumps itself. DispatcherTimer ticks from that same pump.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace System.Windows.Threading
{
    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        readonly Queue<Tuple<SendOrPostCallback, object>> queue = new Queue<Tuple<SendOrPostCallback, object>>();
        readonly List<DispatcherTimer> timers = new List<DispatcherTimer>();
        internal readonly Stopwatch Clock = Stopwatch.StartNew();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue(Tuple.Create(d, state));
        }

        /// <summary>Runs what was posted before this call, then ticks the timers that are due.</summary>
        public void Pump()
        {
            var prior = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(this);
            try
            {
                int n;
                lock (queue) n = queue.Count;
                for (int i = 0; i < n; i++)
                {
                    Tuple<SendOrPostCallback, object> work;
                    lock (queue) work = queue.Dequeue();
                    work.Item1(work.Item2);
                }
                foreach (var timer in timers.ToArray()) timer.TickIfDue();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(prior);
            }
        }

        internal void Add(DispatcherTimer t) { if (!timers.Contains(t)) timers.Add(t); }
        internal void Remove(DispatcherTimer t) { timers.Remove(t); }

        internal static DispatcherSynchronizationContext OfThisThread()
        {
            var d = SynchronizationContext.Current as DispatcherSynchronizationContext;
            if (d == null) throw new UnauthorizedAccessException("Invalid cross-thread access: no dispatcher on this thread.");
            return d;
        }
    }

    public class DispatcherTimer
    {
        readonly DispatcherSynchronizationContext dispatcher = DispatcherSynchronizationContext.OfThisThread();
        TimeSpan due;

        /// <summary>
        /// No range check in this stub; Silverlight throws ArgumentOutOfRangeException for a
        /// negative Interval.
        /// </summary>
        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            due = dispatcher.Clock.Elapsed + Interval;
            IsEnabled = true;
            dispatcher.Add(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            dispatcher.Remove(this);
        }

        internal void TickIfDue()
        {
            if (!IsEnabled || dispatcher.Clock.Elapsed < due) return;
            due = dispatcher.Clock.Elapsed + Interval;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
