namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The access levels page.
    /// </summary>
    public class AccessLevelViewModel
    {
    }
}
