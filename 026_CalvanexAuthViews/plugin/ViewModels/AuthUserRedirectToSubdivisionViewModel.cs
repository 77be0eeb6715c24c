using Calvanex.UI.Mvc;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// Where the subdivision chosen in AuthUser/Subdivision leads.
    /// </summary>
    public class AuthUserRedirectToSubdivisionViewModel
    {
        public SplashscreenButtons Destination { get; set; }
    }
}
