/*
 * Carries the monitoring table rows together with an integer subdivision limit, both set by
 * callers.
 */
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public class MonitoringInfo
    {
        public IList<MonitoringTableRow> TableRows { get; set; }

        public int SubdivisionLimit { get; set; }
    }
}
