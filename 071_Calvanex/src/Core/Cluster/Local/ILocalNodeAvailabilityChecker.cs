using System.Diagnostics;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Проверяет и дожидается доступности заданной ноды
    /// </summary>
    public interface ILocalNodeAvailabilityChecker
    {
        /// <summary>
        /// Проверяет доступность заданной ноды. Ожидает, если это требуется. 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool Check(NodeInfo node, Process process);
    }
}
