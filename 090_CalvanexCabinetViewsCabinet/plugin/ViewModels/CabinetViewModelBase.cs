namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// What the cabinet's layout (Shared/CabinetLayout) shows on every page: the session, whether it is
    /// anonymous, the active tab and the number of items on each tab.
    /// </summary>
    public class CabinetViewModelBase
    {
        public int SessionId { get; set; }

        public bool IsAnonymous { get; set; }

        public ActiveTab ActiveTab { get; set; }

        public int BriefingsCount { get; set; }

        public int UnscheduledBriefingsCount { get; set; }

        public int IncidentsCount { get; set; }

        public int InstructionsCount { get; set; }

        public int DocumentsCount { get; set; }

        public int ExamsCount { get; set; }
    }
}
