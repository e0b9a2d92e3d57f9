/*
 * Runs an action once after a delay: a one-shot timer fires, hands the action to the proxy if one
 * was given, and the action checks the cancel flag just before running, so Cancel stops it even
 * after the timer fired but before the proxy ran it.
 */
using System;
using System.Threading;

namespace Selbevio
{
    public interface ICancelable
    {
        void Cancel ();
    }

    // Work scheduled for later, run through the given proxy (the main thread's, say) or on a timer thread.
    public static class Future
    {
        sealed class Scheduled : ICancelable
        {
            public Timer Timer;
            public bool Canceled;

            public void Cancel ()
            {
                Canceled = true;
                Timer.Dispose ();
            }
        }

        public static ICancelable ScheduleOnce (TimeSpan delay, Action action, Action<Action> proxy)
        {
            var scheduled = new Scheduled ();
            Action run = () => {
                if (!scheduled.Canceled)
                    action ();
            };
            // The infinite period makes the timer fire only once.
            scheduled.Timer = new Timer (_ => {
                if (proxy != null)
                    proxy (run);
                else
                    run ();
            }, null, delay, Timeout.InfiniteTimeSpan);
            return scheduled;
        }
    }
}
