using System.Collections.Generic;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Управляет списком локальных нод на рабоче стартов
    /// </summary>
    public interface ILocalNodeStartupRegistry
    {
        /// <summary>
        /// Достает информацию о всех известных локальных нодах (как включенных в кластер, так и не включенных).
        /// </summary>
        IDictionary<string, NodeInfo> AllNodes { get; }

        void Include(string name, int port);
        void Exclude(string name);

        void Update(NodeInfo node);

        void UpdateNodePortFromDB(string nodeName);
    }
}
