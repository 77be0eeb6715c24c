namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// A model that knows the page (a briefing) the learner came from, for the logout controls'
    /// way back to it.
    /// </summary>
    public interface IRefererViewModel
    {
        string Referer { get; }
    }
}
