using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// The built-in cluster administrator: the node administrator's permissions and those of the cluster's nodes, all nodes' users and shared user courses.
    /// </summary>
    public class ClusterAdminMetaRole : BaseRole
    {
        public const string RoleId = "ClusterAdmin";

        public ClusterAdminMetaRole()
        {
            Id = RoleId;
            AddPermissionsOfRole(new AdminMetaRole());
            AddPermissionsOfRole(new ClusterManagerRole());
            AddPermissionsOfRole(new GlobalAuthManagerRole());
            AddPermissionsOfRole(new MaterialsSharingManagerRole());
        }

        public override string Title => I18N.Roles.ClusterAdmin;
    }
}
