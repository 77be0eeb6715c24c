namespace Calvanex.Core.Cluster.Local
{
    using System.Diagnostics;

    /// <summary>
    /// Default local node availability checker implementation.
    /// </summary>
    /// <remarks>
    /// All methods of the class are thread-safe.
    /// </remarks>
    public class DefaultLocalNodeAvailabilityChecker : ILocalNodeAvailabilityChecker
    {
        /// <summary>
        /// Checks node availability.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="process">The <see cref="Process">process</see> that represents node.</param>
        /// <returns>true if node is available; otherwise, false.</returns>
        public bool Check(NodeInfo node, Process process)
        {
            return !process.HasExited;
        }
    }
}
