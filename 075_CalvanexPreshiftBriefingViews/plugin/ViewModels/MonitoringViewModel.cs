using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.PreshiftBriefing.ViewModels
{
    /// <summary>
    /// PreshiftBriefingMonitoring/Index: the filter (subdivision, work shift, current day only) and the
    /// lists it chooses from.
    /// </summary>
    public class MonitoringViewModel
    {
        public int? SubdivisionId { get; set; }

        public int? WorkShiftId { get; set; }

        public bool ForCurrentDay { get; set; }

        public IEnumerable<SelectListItem> AllSubdivisions { get; set; }

        public IEnumerable<SelectListItem> AllWorkShifts { get; set; }

        public string ListSeparator { get; set; }
    }
}
