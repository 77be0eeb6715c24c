namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Управляет активированностью ноды в кластере.
    /// </summary>
    public interface ILocalNodeActivator
    {
        /// <summary>
        /// Активировать ноду в кластере
        /// </summary>
        /// <param name="name"></param>
        /// <exception cref="ClusterNodeActivationException">При активации возникли проблемы.</exception>
        void Activate(string name, int usersQuota);

        /// <summary>
        /// Деактивировать ноду в кластере
        /// </summary>
        /// <param name="name"></param>
        void Deactivate(string name);
    }
}
