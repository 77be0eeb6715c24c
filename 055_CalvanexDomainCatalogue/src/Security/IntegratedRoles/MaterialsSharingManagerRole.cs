using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for sharing user courses between the nodes of the local cluster.
    /// </summary>
    public class MaterialsSharingManagerRole : BaseRole
    {
        public const string RoleId = "MaterialsSharingManager";

        public MaterialsSharingManagerRole()
            : base(
                Security.Permissions.LocalCluster.UserCourses.Share
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.MaterialsSharingManager;
    }
}
