using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ShiftBriefing.ViewModels
{
    /// <summary>
    /// Shift/Index: the schedule of the workers' materials, its filter (profession, subdivisions, work
    /// shifts) and the lists it chooses from, and the schedule report's range.
    /// </summary>
    public class GetMaterialsViewModel
    {
        public ScheduleViewModel Schedule { get; set; }

        public bool IsGlobal { get; set; }

        public bool AllEntities { get; set; }

        public int? RangeBegin { get; set; }

        public int? RangeEnd { get; set; }

        public int? ProfessionId { get; set; }

        public int? SubdivisionId { get; set; }

        public int? WorkShiftId { get; set; }

        public IEnumerable<SelectListItem> AllProfessions { get; set; }

        public IEnumerable<SelectListItem> AllSubdivisions { get; set; }

        public IEnumerable<SelectListItem> AllWorkShifts { get; set; }

        public string ListSeparator { get; set; }

        public bool NecessaryShiftCause { get; set; }
    }
}
