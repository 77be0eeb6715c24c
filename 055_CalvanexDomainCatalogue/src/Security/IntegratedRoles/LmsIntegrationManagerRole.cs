/*
 * Defines the LMS integration role with one permission code. AdminMetaRole passes a new instance
 * of it to AddPermissionsOfRole, so changing this code list also changes what that role is built
 * from.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the LMS integration.
    /// </summary>
    public class LmsIntegrationManagerRole : BaseRole
    {
        public const string RoleId = "LmsIntegrationManager";

        public LmsIntegrationManagerRole()
            : base(
                Security.Permissions.Admin.LmsIntegration
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.LmsIntegrationManager;
    }
}
