using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The login whose photo AuthUser/Photo takes, and the session's other logins.
    /// </summary>
    public class AuthUserPhotoViewModel
    {
        public Session Session { get; set; }

        public LoginResult Login { get; set; }

        public IEnumerable<LoginResult> OtherLogins { get; set; }

        public int WorkerId { get; set; }

        public int SubdivisionId { get; set; }

        public bool AllowMultipleUsers { get; set; }

        public bool SingleSubdivisonLogin { get; set; }
    }
}
