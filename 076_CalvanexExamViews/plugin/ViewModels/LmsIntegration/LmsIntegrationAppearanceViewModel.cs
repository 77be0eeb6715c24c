namespace Calvanex.Exam.ViewModels.LmsIntegration
{
    /// <summary>
    /// The LMS package's own styles (LmsIntegration/CssLinks).
    /// </summary>
    public class LmsIntegrationAppearanceViewModel
    {
        public string LmsCss { get; set; }
    }
}
