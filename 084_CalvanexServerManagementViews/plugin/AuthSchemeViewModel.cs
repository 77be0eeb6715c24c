using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// An LDAP authentication scheme as its forms show it: the scheme, its password, the fields not synchronized and the page's state.
    /// </summary>
    public class AuthSchemeViewModel : LdapAuthScheme
    {
        public string Password { get; set; }

        public bool LoginFieldSyncDisabled { get; set; }

        public bool FullNameFieldSyncDisabled { get; set; }

        public bool NumberFieldSyncDisabled { get; set; }

        public bool EmailFieldSyncDisabled { get; set; }

        public bool CompanyFieldSyncDisabled { get; set; }

        public bool PlacementFieldSyncDisabled { get; set; }

        public bool ProfessionFieldSyncDisabled { get; set; }

        public bool LocaleFieldSyncDisabled { get; set; }

        public bool SnilsFieldSyncDisabled { get; set; }

        public bool BirthdayFieldSyncDisabled { get; set; }

        public string AuthSchemeString { get; set; }

        public string SaveMessage { get; set; }

        public bool? SaveSuccess { get; set; }
    }
}
