using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Analytics.ViewModels
{
    /// <summary>
    /// AnswerStatistics/QuestionsStatistics: the filter of the questions' answer statistics (profession,
    /// subdivisions, work shift, briefing types, the top N questions) and the lists it chooses from.
    /// </summary>
    public class QuestionsStatisticsViewModel
    {
        public int? ProfessionId { get; set; }

        public int? SubdivisionId { get; set; }

        public int? WorkShiftId { get; set; }

        public int TopN { get; set; }

        public IEnumerable<SelectListItem> AllProfessions { get; set; }

        public IEnumerable<SelectListItem> AllSubdivisions { get; set; }

        public IEnumerable<SelectListItem> AllWorkShifts { get; set; }

        public bool IsGlobal { get; set; }

        public string ListSeparator { get; set; }

        public bool ShowPreshiftBriefings { get; set; }

        public bool ShowWorkplaceBriefings { get; set; }
    }
}
