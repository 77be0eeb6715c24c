using JALNOTIX.Core;

namespace Calvanex.Core.Cluster.Local
{
    public interface IModuleLocalClusterContext
    {

        ILocalNodeStartupRegistry GetStartupRegistry();
    }
}
