/*
 * Contract to run an action from a start time with a period in days, and to stop it.
 */
using System;

namespace Calvanex.Notification.Email.Scheduler.TimeScheduler
{
    public interface ITimeScheduler
    {
        void Run(Action action, DateTime runTime, int periodInDays);

        void Stop();
    }
}
