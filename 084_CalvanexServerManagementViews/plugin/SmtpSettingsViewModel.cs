using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.NonPersisted;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// SMTP settings as their forms show them, with the page's state.
    /// </summary>
    public class SmtpSettingsViewModel : SmtpSettings
    {
        public NotifyOption NotifyOption { get; set; }

        public string Password { get; set; }

        public bool CanChangeTransport { get; set; }

        public bool IsCurrent { get; set; }

        public bool IsDefaultNode { get; set; }

        public string SmtpSettingsString { get; set; }

        public string SaveMessage { get; set; }

        public bool? SaveSuccess { get; set; }
    }
}
