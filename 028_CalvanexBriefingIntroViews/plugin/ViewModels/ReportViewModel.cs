/*
 * Backs Journal/Index; AllowGenerateReport gates the report form and the other properties are that
 * form's fields.
 */
namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// Journal/Index: whether the report form is shown.
    /// </summary>
    public class ReportViewModel
    {
        public bool AllowGenerateReport { get; set; }

        public string InstructorName { get; set; }

        public string Company { get; set; }

        public string CompanySubdivisionForBriefing { get; set; }

        public bool AllEntities { get; set; }

        /// <summary>
        /// Nullable, so an empty box binds as null; the page's script starts the two boxes at 1 and
        /// 1000.
        /// </summary>
        public int? RangeBegin { get; set; }

        public int? RangeEnd { get; set; }
    }
}
