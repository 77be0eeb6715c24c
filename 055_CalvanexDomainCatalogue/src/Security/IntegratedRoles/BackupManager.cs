/*
 * Defines the backup role with one permission code. AdminMetaRole passes a new instance of it to
 * AddPermissionsOfRole, so changing this code list also changes what that role is built from.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for creating and restoring backups.
    /// </summary>
    public class BackupManager : BaseRole
    {
        public const string RoleId = "BackupManager";

        public BackupManager()
            : base(
                Security.Permissions.Admin.Backup.CreateAndRestore
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.BackupManager;
    }
}
