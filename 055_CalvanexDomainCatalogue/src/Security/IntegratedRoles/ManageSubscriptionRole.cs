/*
 * Defines the subscription role with one permission code. AdminMetaRole passes a new instance of
 * it to AddPermissionsOfRole, so changing this code list also changes what that role is built
 * from.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the catalogue subscription.
    /// </summary>
    public class ManageSubscriptionRole : BaseRole
    {
        public const string RoleId = "ManageSubscription";

        public ManageSubscriptionRole()
            : base(
                Security.Permissions.Courses.ManageSubscription
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ManageSubscription;
    }
}
