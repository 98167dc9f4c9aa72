// Stand-in for Android.OS: Bundle, Handler and the main Looper. The main looper is the phone's one
// main thread: every activity callback, click, RunOnUiThread and PostDelayed action runs on it, in order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.App;

namespace Android.OS
{
    public class Bundle
    {
    }

    public class Handler
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        /// <summary>
        /// Always true here; the looper never quits.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Post(action, delayMillis);
            return true;
        }
    }

    public sealed class Looper
    {
        public static Looper MainLooper { get; } = new Looper();

        readonly object gate = new object();
        readonly List<(DateTime Due, long Order, Action Action)> queue = new List<(DateTime, long, Action)>();
        long order;
        bool busy;
        bool progressShowing;
        Thread thread;

        Looper()
        {
        }

        internal bool IsCurrentThread => Thread.CurrentThread == thread;

        /// <summary>
        /// The main thread starts on the first post, not at process start.
        /// </summary>
        internal void Post(Action action, long delayMillis)
        {
            lock (gate)
            {
                if (thread == null)
                {
                    // The phone's locale gives the currency format the app shows.
                    thread = new Thread(Loop) { IsBackground = true, Name = "main", CurrentCulture = new CultureInfo("es-DO") };
                    thread.Start();
                }
                queue.Add((DateTime.UtcNow.AddMilliseconds(delayMillis), order++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>
        /// Drops whatever the app had queued, as when its process dies.
        /// </summary>
        internal void Clear()
        {
            lock (gate)
            {
                queue.Clear();
            }
        }

        void Loop()
        {
            while (true)
            {
                Action action;
                lock (gate)
                {
                    while (true)
                    {
                        if (queue.Count == 0)
                        {
                            Monitor.Wait(gate);
                            continue;
                        }
                        var next = queue.OrderBy(item => item.Due).ThenBy(item => item.Order).First();
                        var wait = next.Due - DateTime.UtcNow;
                        if (wait > TimeSpan.Zero)
                        {
                            Monitor.Wait(gate, wait);
                            continue;
                        }
                        queue.Remove(next);
                        busy = true;
                        action = next.Action;
                        break;
                    }
                }

                // An exception in a queued action does not end the process as on Android: it goes
                // to Phone.Crash, and the loop keeps running.
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Phone.Crash(e);
                }

                var showing = Phone.ProgressShowing();
                lock (gate)
                {
                    busy = false;
                    progressShowing = showing;
                    Monitor.PulseAll(gate);
                }
            }
        }

        /// <summary>
        /// Waits until nothing is queued or delayed and no progress dialog shows; false on timeout.
        /// </summary>
        internal bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (gate)
            {
                while (busy || queue.Count > 0 || progressShowing)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        return false;
                    Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                }
                return true;
            }
        }
    }
}
