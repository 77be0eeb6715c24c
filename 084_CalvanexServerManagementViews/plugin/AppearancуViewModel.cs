namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The appearance settings: the buttons hidden, the virtual keyboard and the LMS styles.
    /// </summary>
    public class AppearancуViewModel
    {
        public bool AppliesToWholeSystem { get; set; }

        public bool HideExamButton { get; set; }

        public bool HidePrepareButton { get; set; }

        public bool HideBriefingIntroButton { get; set; }

        public bool HideCompetitionButton { get; set; }

        public bool HideChangeNodeButton { get; set; }

        public bool HideSystemManagementButton { get; set; }

        public bool DisplayVirtualKeyboard { get; set; }

        public string LmsCss { get; set; }
    }
}
