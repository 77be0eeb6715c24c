using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the users of all nodes, the authentication schemes and the LDAP schemas and permission rules.
    /// </summary>
    public class GlobalAuthManagerRole : BaseRole
    {
        public const string RoleId = "GlobalAuthManager";

        public GlobalAuthManagerRole()
            : base(
                Security.Permissions.Admin.Users.AdminAllNodesUsers,
                Security.Permissions.Admin.Users.CanChangeAuthMethod,
                Security.Permissions.Admin.AuthScheme.Switch,
                Security.Permissions.Admin.Ldap.ManageLdapSchemas,
                Security.Permissions.Admin.Ldap.ManageLdapPermissionRules
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.GlobalAuthManager;
    }
}
