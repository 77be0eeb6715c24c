/*
 * Gives a module the nodes repository used as its startup registry.
 */
using JALNOTIX.Core;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Core.Cluster.Local
{
    public interface IModuleLocalClusterContext
    {

        INodesRepository GetStartupRegistry();
    }
}
