namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Управляет списком локальных нод
    /// </summary>
    /// 
    interface ILocalClusterManager
    {
        /// <summary>
        /// Добавит локальную ноду в кластер
        /// </summary>
        /// <param name="localNodeInfo"></param>
        void Add(LocalNodeInfo localNodeInfo);
        /// <summary>
        /// Исключит локальную ноду из кластера
        /// </summary>
        /// <param name="name"></param>
        void Remove(string name);
    }
}
