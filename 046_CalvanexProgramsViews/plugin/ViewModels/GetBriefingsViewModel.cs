namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// BriefingsUpdate/Index: the page of the briefings table (its rows come from the table's own
    /// requests).
    /// </summary>
    public class GetBriefingsViewModel
    {
    }
}
