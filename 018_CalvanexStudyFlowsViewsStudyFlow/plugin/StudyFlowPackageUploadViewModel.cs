namespace Calvanex.StudyFlows.ViewModels
{
    /// <summary>
    /// The study flow dialogs of the groups page: the flow to send the selected employees to.
    /// </summary>
    public class StudyFlowPackageUploadViewModel
    {
        public string StudyFlowName { get; set; }
    }
}
