using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The preparation results page: the protocol's range, the exam areas to filter by and which of
    /// its actions it offers.
    /// </summary>
    public class PrepareResultsIndexViewModel
    {
        public bool AllEntities { get; set; }

        public int RangeBegin { get; set; }

        public int RangeEnd { get; set; }

        public IEnumerable<SelectListItem> ExamAreas { get; set; }

        public bool CanGenerateReport { get; set; }

        public bool CanDeleteResults { get; set; }
    }
}
