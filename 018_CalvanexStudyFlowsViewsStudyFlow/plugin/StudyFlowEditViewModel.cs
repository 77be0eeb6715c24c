namespace Calvanex.StudyFlows.ViewModels
{
    /// <summary>
    /// The form of StudyFlow/Edit: the flow, its profiles and employees as text, and the messages of
    /// the duration's client-side checks.
    /// </summary>
    public class StudyFlowEditViewModel
    {
        public StudyFlowViewModel StudyFlow { get; set; }

        public string ProfilesList { get; set; }

        public string EmployeesList { get; set; }

        public string NotNumberValidErrMsg { get; set; }

        public string IsReqValidErrMsg { get; set; }
    }
}
