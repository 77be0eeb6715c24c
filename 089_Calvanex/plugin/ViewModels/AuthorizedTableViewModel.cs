namespace Calvanex.Competition.ViewModels
{
    /// <summary>
    /// The model of AuthCompetitionTable/AuthorizedTable.
    /// </summary>
    public class AuthorizedTableViewModel
    {
    }
}
