namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The LDAP permission rules list.
    /// </summary>
    public class LdapPermissionRulesModel
    {
        public bool CanManageLdapPermissions { get; set; }

        public AuthSettingsViewModel GlobalModel { get; set; }
    }
}
