using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Auth.ViewModels
{
    /// <summary>
    /// The result that AuthUser/Confirm has the worker confirm, and the form that posts it.
    /// </summary>
    public class AuthUserRenderConfirmViewModel
    {
        public string Title { get; set; }

        public LoginResult Login { get; set; }

        public int LoginId { get; set; }

        public int ResultId { get; set; }

        public ConfirmationType ConfirmationType { get; set; }

        public string ConfirmAction { get; set; }

        public string IdHiddenKey { get; set; }

        public object IdHiddenValue { get; set; }

        public bool IsAllowDownloadJournal { get; set; }
    }
}
