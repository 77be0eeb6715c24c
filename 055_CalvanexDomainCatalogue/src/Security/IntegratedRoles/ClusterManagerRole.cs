using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for managing, starting and stopping the nodes of the local cluster.
    /// </summary>
    public class ClusterManagerRole : BaseRole
    {
        public const string RoleId = "ClusterManager";

        public ClusterManagerRole()
            : base(
                Security.Permissions.LocalCluster.Nodes.Manage,
                Security.Permissions.LocalCluster.Nodes.StartStop
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ClusterManager;
    }
}
