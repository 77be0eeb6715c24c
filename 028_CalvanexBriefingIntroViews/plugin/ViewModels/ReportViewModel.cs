namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// Journal/Index: whether the report form is shown.
    /// </summary>
    public class ReportViewModel
    {
        public bool AllowGenerateReport { get; set; }
    }
}
