/*
 * Carries the preshift photo step: the session, the login photographed with its id, the session's
 * other logins, worker and subdivision ids, the next screen, the login rules and the subdivision
 * limit.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.UI.Mvc;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The login whose photo AuthUser/PreshiftPhoto takes before the preshift briefing.
    /// </summary>
    public class PreshiftPhotoViewModel
    {
        public Session Session { get; set; }

        public LoginResult Login { get; set; }

        /// <summary>
        /// Stored apart from Login, so the two agree only if whoever fills the model sets both.
        /// </summary>
        public int LoginId { get; set; }

        public IEnumerable<LoginResult> OtherLogins { get; set; }

        public int WorkerId { get; set; }

        public int SubdivisionId { get; set; }

        public SplashscreenButtons Destination { get; set; }

        public bool AllowMultipleUsers { get; set; }

        public bool SingleSubdivisonLogin { get; set; }

        public int SubdivisionLimitation { get; set; }
    }
}
