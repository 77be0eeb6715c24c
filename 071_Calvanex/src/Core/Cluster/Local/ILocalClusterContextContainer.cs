namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// A module that holds a local cluster context (the learning-center module).
    /// </summary>
    public interface ILocalClusterContextContainer
    {
        IModuleLocalClusterContext LocalCluster { get; }
    }
}
