namespace Calvanex.Exam.ViewModels.LmsIntegration
{
    /// <summary>
    /// A view of the exam run inside an LMS (SCORM) package: the address the program's content is reached at.
    /// </summary>
    public class LmsIntegrationViewModel
    {
        public string CalvanexPath { get; set; }
    }
}
