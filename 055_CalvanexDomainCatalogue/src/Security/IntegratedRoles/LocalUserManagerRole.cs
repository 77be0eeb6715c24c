using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the system users of this node and their sign-in method.
    /// </summary>
    public class LocalUserManagerRole : BaseRole
    {
        public const string RoleId = "LocalUserManager";

        public LocalUserManagerRole()
            : base(
                Security.Permissions.Admin.Users.AdminSystemUsers,
                Security.Permissions.Admin.Users.CanChangeAuthMethod
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.LocalUserManager;
    }
}
