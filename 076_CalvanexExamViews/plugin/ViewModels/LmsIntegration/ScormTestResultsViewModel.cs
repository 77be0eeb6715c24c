namespace Calvanex.Exam.ViewModels.LmsIntegration
{
    /// <summary>
    /// The result of an exam attempt run inside an LMS (SCORM) package (LmsIntegration/ExamResult), with the
    /// profile and preliminary exam states the package reports back.
    /// </summary>
    public class ScormTestResultsViewModel : TestResultsViewModel
    {
        /// <summary>
        /// The ids of the profiles passed, as a JavaScript (JSON) array written into the page as it stands.
        /// </summary>
        public string DoneProfileIds { get; set; }

        /// <summary>
        /// The ids of the profiles failed, as a JavaScript (JSON) array written into the page as it stands.
        /// </summary>
        public string FailedProfileIds { get; set; }

        public bool IsFinishedProfile { get; set; }

        public bool IsPreliminaryExam { get; set; }

        public bool IsPreliminaryExamPassed { get; set; }

        public bool IsPreliminaryExamFailed { get; set; }

        public bool IsPreliminaryExamRequired { get; set; }

        public int Percent { get; set; }
    }
}
