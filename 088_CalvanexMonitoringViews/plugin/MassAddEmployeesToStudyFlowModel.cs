namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The dialog that adds the selected employees to a study flow: the flow and the address its
    /// table reads the employees from.
    /// </summary>
    public class MassAddEmployeesToStudyFlowModel
    {
        public string StudyFlowId { get; set; }

        public string Url { get; set; }
    }
}
