/*
 * Plain data for one row of the monitoring table, which MonitoringRowsComparer orders.
 */
namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public class MonitoringTableRow
    {
        public string GroupNumber { get; set; }

        public MonitoringStatus Status { get; set; }

        public string StatusIcon { get; set; }

        public string WorkerFullName { get; set; }

        public int WorkerId { get; set; }

        public int Periodicity { get; set; }

        /// <summary>
        /// Holds either the scheduler's empty-days sign or an integer string, which the comparer
        /// reads with int.Parse.
        /// </summary>
        public string DaysPassed { get; set; }

        public string Profession { get; set; }

    }
}
