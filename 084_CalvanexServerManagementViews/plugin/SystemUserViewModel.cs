namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The system users page.
    /// </summary>
    public class SystemUserViewModel
    {
    }
}
