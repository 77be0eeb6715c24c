using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// The built-in node administrator: the teacher's permissions and those of the node's settings, users, backups, subscription and LMS integration.
    /// </summary>
    public class AdminMetaRole : BaseRole
    {
        public const string RoleId = "Admin";

        public AdminMetaRole()
        {
            Id = RoleId;
            AddPermissionsOfRole(new TeacherMetaRole());
            AddPermissionsOfRole(new SystemManagerRole());
            AddPermissionsOfRole(new LocalUserManagerRole());
            AddPermissionsOfRole(new BackupManager());
            AddPermissionsOfRole(new ManageSubscriptionRole());
            AddPermissionsOfRole(new LmsIntegrationManagerRole());
        }

        public override string Title => I18N.Roles.Admin;
    }
}
