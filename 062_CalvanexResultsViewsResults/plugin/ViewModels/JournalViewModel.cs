namespace Calvanex.Results.ViewModels
{
    /// <summary>
    /// The model of the results journal page (Results/Index).
    /// </summary>
    public class JournalViewModel
    {
    }
}
