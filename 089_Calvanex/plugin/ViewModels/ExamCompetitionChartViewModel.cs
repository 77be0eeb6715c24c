namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The exam competition chart (ExamCompetitionChart/Index).
    /// </summary>
    public class ExamCompetitionChartViewModel
    {
        public string ChartCss { get; set; }

        public bool VerticalNames { get; set; }
    }
}
