namespace Calvanex.Exam.ViewModels.LmsIntegration
{
    /// <summary>
    /// A view of the exam run inside an LMS (SCORM) package, with the model of the page it shows.
    /// </summary>
    public class LmsIntegrationViewModel<TModel> : LmsIntegrationViewModel
    {
        public TModel RealModel { get; set; }
    }
}
