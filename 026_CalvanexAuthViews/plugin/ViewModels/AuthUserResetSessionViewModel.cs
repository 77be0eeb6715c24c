using Calvanex.UI.Mvc;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The session that the AuthUser views' ResetSession form resets, and where to go then.
    /// </summary>
    public class AuthUserResetSessionViewModel
    {
        public int SessionId { get; set; }

        public SplashscreenButtons Destination { get; set; }

        public bool IsAboutToExit { get; set; }
    }
}
