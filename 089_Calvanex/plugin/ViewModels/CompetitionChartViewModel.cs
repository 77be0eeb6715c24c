namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The competition chart (CompetitionChart/Index, SyncAnswerCompetitionChart/Index).
    /// </summary>
    public class CompetitionChartViewModel
    {
        public string ChartCss { get; set; }

        public bool ShowAxisOnTop { get; set; }

        public bool VerticalNames { get; set; }
    }
}
