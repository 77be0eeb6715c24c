namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// A restriction of the access levels filter; All selects every access level.
    /// </summary>
    public enum RestrictedStatus
    {
        All
    }
}
