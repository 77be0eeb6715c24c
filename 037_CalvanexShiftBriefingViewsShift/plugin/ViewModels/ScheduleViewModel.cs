using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ShiftBriefing.ViewModels
{
    /// <summary>
    /// The schedule templates the Shift page chooses from and the chosen one's file name.
    /// </summary>
    public class ScheduleViewModel
    {
        public string ScheduleFileName { get; set; }

        public IEnumerable<SelectListItem> Schedules { get; set; }
    }
}
