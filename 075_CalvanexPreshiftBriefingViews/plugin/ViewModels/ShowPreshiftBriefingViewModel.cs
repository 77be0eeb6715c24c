namespace Calvanex.PreshiftBriefing.ViewModels
{
    /// <summary>
    /// The preshift briefing terminal's session (PreshiftBriefing/EnterNumber, ShowPreshiftBriefing): the
    /// worker, the outcome of the number entered, whether exit is allowed.
    /// </summary>
    public class ShowPreshiftBriefingViewModel
    {
        public int SessionId { get; set; }

        public int WorkerId { get; set; }

        public bool InvalidNumberEntered { get; set; }

        public bool NoPreshiftBriefingsToPass { get; set; }

        public bool DisallowExit { get; set; }
    }
}
