/*
 * Orders worker entries by days passed, ascending. Entries without a day count go last, and ties
 * are broken by full name in descending order.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public class SelectWorkerInfoComparer : IComparer<SelectWorkerInfo>
    {
        public int Compare(SelectWorkerInfo x, SelectWorkerInfo y)
        {
            // Marker of an empty days column, compared by plain string equality.
            string emptyDaysPassed = PreshiftBriefingWorkersScheduler.EmptyDaysPastColumnSign;

            if (x.DaysPassed == emptyDaysPassed && y.DaysPassed != emptyDaysPassed)
            {
                return +1;
            }
            else if (x.DaysPassed != emptyDaysPassed && y.DaysPassed == emptyDaysPassed)
            {
                return -1;
            }

            if (x.DaysPassed == emptyDaysPassed && y.DaysPassed == emptyDaysPassed)
            {
                // The negated comparison sorts names from Z to A, ignoring case.
                return -string.Compare(x.WorkerFullName, y.WorkerFullName, StringComparison.OrdinalIgnoreCase);
            }

            // Any other DaysPassed must parse as an int or int.Parse throws. With '12' against '3'
            // the result is +1, so 3 sorts before 12, unlike string order.
            if (int.Parse(x.DaysPassed) > int.Parse(y.DaysPassed))
            {
                return +1;
            }
            else if (int.Parse(x.DaysPassed) < int.Parse(y.DaysPassed))
            {
                return -1;
            }

            return -string.Compare(x.WorkerFullName, y.WorkerFullName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
