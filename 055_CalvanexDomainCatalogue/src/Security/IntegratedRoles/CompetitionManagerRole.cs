/*
 * Defines the competition role with one permission code. TeacherMetaRole passes a new instance of
 * it to AddPermissionsOfRole, so changing this code list also changes what that role is built
 * from.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for competitions.
    /// </summary>
    public class CompetitionManagerRole : BaseRole
    {
        public const string RoleId = "CompetitionManager";

        public CompetitionManagerRole()
            : base(
                Security.Permissions.Competition
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.CompetitionManager;
    }
}
