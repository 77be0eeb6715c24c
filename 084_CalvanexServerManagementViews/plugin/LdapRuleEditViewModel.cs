namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// An LDAP permission rule: the group, the role, the permissions left out, the node and the access level.
    /// </summary>
    public class LdapRuleEditViewModel
    {
        public int Id { get; set; }

        public string LdapGroupDN { get; set; }

        public string Description { get; set; }

        public int RoleId { get; set; }

        public string[] ExcludedPermissions { get; set; }

        public string NodeId { get; set; }

        public int? AccessLevelId { get; set; }

        public AuthSettingsViewModel GlobalModel { get; set; }
    }
}
