namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The study flow chosen at authorization (AuthUser/SelectStudyFlow).
    /// </summary>
    public class SelectStudyFlowViewModel
    {
        public int? StudyFlowId { get; set; }

        public string StudyFlowName { get; set; }

        public bool DisplayVirtualKeyboard { get; set; }
    }
}
