namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The competition chart's appearance (CompetitionAppearance/Index): its CSS.
    /// </summary>
    public class CompetitionAppearanceViewModel
    {
        public string ChartCss { get; set; }
    }
}
