namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// A module that holds a local cluster context (its node registry at startup).
    /// </summary>
    public interface ILocalClusterContextContainer
    {
        IModuleLocalClusterContext LocalCluster { get; }
    }
}
