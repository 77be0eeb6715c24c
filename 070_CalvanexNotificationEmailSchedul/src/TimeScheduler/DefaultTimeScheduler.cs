using System;
using System.Threading;

namespace Calvanex.Notification.Email.Scheduler.TimeScheduler
{
    /// <summary>
    /// Runs the action at runTime (the next day's same time when it has passed) and then every
    /// periodInDays days, on a timer thread, until Stop. A failing run is left to the action.
    /// </summary>
    public class DefaultTimeScheduler : ITimeScheduler
    {
        private Timer _timer;

        public void Run(Action action, DateTime runTime, int periodInDays)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            if (periodInDays <= 0)
                throw new ArgumentOutOfRangeException(nameof(periodInDays));

            var now = DateTime.Now;
            while (runTime < now)
            {
                runTime = runTime.AddDays(1);
            }
            Stop();
            _timer = new Timer(_ => action(), null, runTime - now, TimeSpan.FromDays(periodInDays));
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
