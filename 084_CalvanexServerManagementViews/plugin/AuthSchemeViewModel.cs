using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// An LDAP authentication scheme: its server, its account and the directory fields read for employees.
    /// </summary>
    public class AuthSchemeViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public AuthProvider AuthProvider { get; set; }

        public string ServerName { get; set; }

        public int ServerPort { get; set; }

        public bool UseSsl { get; set; }

        public string BaseDN { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string GroupDN { get; set; }

        public bool ImportOnlyActiveUsers { get; set; }

        public bool IsPublic { get; set; }

        public bool IsEnabled { get; set; }

        public string LoginField { get; set; }

        public bool LoginFieldSyncDisabled { get; set; }

        public string FullNameField { get; set; }

        public bool FullNameFieldSyncDisabled { get; set; }

        public string SurnameField { get; set; }

        public string NameField { get; set; }

        public string GivenNameField { get; set; }

        public string NumberField { get; set; }

        public bool NumberFieldSyncDisabled { get; set; }

        public string EmailField { get; set; }

        public bool EmailFieldSyncDisabled { get; set; }

        public string CompanyField { get; set; }

        public bool CompanyFieldSyncDisabled { get; set; }

        public string PlacementField { get; set; }

        public bool PlacementFieldSyncDisabled { get; set; }

        public string ProfessionField { get; set; }

        public bool ProfessionFieldSyncDisabled { get; set; }

        public string LocaleField { get; set; }

        public bool LocaleFieldSyncDisabled { get; set; }

        public string SnilsField { get; set; }

        public bool SnilsFieldSyncDisabled { get; set; }

        public string BirthdayField { get; set; }

        public bool BirthdayFieldSyncDisabled { get; set; }

        public string AuthSchemeString { get; set; }

        public string SaveMessage { get; set; }

        public bool? SaveSuccess { get; set; }
    }
}
