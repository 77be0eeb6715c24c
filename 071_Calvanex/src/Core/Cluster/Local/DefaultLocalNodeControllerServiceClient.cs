namespace Calvanex.Core.Cluster.Local
{
    using System;
    using JALNOTIX.Core.Services;

    /// <summary>
    /// Default local node controller service client implementation.
    /// </summary>
    /// <remarks>
    /// By default all public methods of the class are thread-safe.
    /// Thread-safety can be disabled by deriving this class and overriding  
    /// <see cref="Do{TResult}"/> method in non-thread-safe manner.
    /// </remarks>
    public class DefaultLocalNodeControllerServiceClient : ILocalNodeControllerService
    {
        private readonly string _endpoint;
        /// <summary>
        /// Initializes a new instance of <see cref="DefaultLocalNodeControllerServiceClient"/> class.
        /// </summary>
        /// <param name="endpoint">The connection endpoint.</param>
        public DefaultLocalNodeControllerServiceClient(string endpoint)
        {
            if (endpoint == null)
                throw new ArgumentNullException("endpoint");

            _endpoint = endpoint;
        }

        /// <summary>
        /// Gets information about registered nodes.
        /// </summary>
        /// <returns>The array of <see cref="LocalNodeStateInfo"/> instances.</returns>
        public LocalNodeStateInfo[] GetAllNodes()
        {
            return Do(s => s.GetAllNodes());
        }

        /// <summary>
        /// Gets running nodes.
        /// </summary>
        /// <returns>The array of running nodes.</returns>
        public NodeInfo[] GetRunningNodes()
        {
            return Do(s => s.GetRunningNodes());
        }

        /// <summary>
        /// Starts node.
        /// </summary>
        /// <param name="node">The name of node.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Start(string node)
        {
            return Do(s => s.Start(node));
        }

        /// <summary>
        /// Stops node.
        /// </summary>
        /// <param name="node">The name of node.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Stop(string node)
        {
            return Do(s => s.Stop(node));
        }

        /// <summary>
        /// Restars node.
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult Restart()
        {
            return Do(s => s.Restart());
        }

        /// <summary>
        /// Updates config with ports info
        /// </summary>
        /// <param name="node">info about node port.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult UpdateNodeInfo(LocalNodeInfo node)
        {
            return Do(s => s.UpdateNodeInfo(node));
        }
        /// <summary>
        /// Updates materials
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult UpdateMaterials()
        {
            return Do(s => s.UpdateMaterials());
        }
        /// <summary>
        /// Creates backup with materials and database
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult CreateBackup(bool IsBackupMaterials)
        {
            return Do(s => s.CreateBackup(IsBackupMaterials));
        }

        /// <summary>
        /// Restore backup
        /// </summary>
        /// <param name="selectedBackup">Folder name with backup</param>
        public LocalNodeResult RestoreBackup(string selectedBackup)
        {
            return Do(s => s.RestoreBackup(selectedBackup));
        }

        /// <summary>
        /// Starts one or more processes of notification subsystem.
        /// If additional processes are already started - they will be restarted.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented.</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult StartLocalNotificationSchedulerAndWorker(TransportType transport) => Do(
            s => s.StartLocalNotificationSchedulerAndWorker(transport)
        );

        /// <summary>
        /// Stops processes of notification subsystem.
        /// </summary>
        /// <returns>The operation result.</returns>
        public LocalNodeResult StopAllLocalNotificationProcesses() => Do(
            s => s.StopAllLocalNotificationProcesses()
        );

        /// <summary>
        /// Re-starts local email notification worker with specified type of transport.
        /// This method can fail, if <see cref="StartLocalNotificationSchedulerAndWorker"/> wasn't called before first call of this method.
        /// </summary>
        /// <param name="transport">The type of transport. Pass <see cref="TransportType.SMTP"/> if SMTP worker isn't implemented</param>
        /// <returns>The operation result.</returns>
        public LocalNodeResult ChangeNotificationWorker(TransportType transport) => Do(
            s => s.ChangeNotificationWorker(transport)
        );

        /// <summary>
        /// Remove oldest backups
        /// </summary>
        public LocalNodeResult RemoveBackups()
        {
            return Do(s => s.RemoveBackups());
        }

        // Note: helper method to hide service instantiation/disposing 
        // and to make almost each method a one line of code
        // All methods by default `thread-safe` due to the way connection is made
        // To make methods non-thread-safe just do not create new proxy each call 
        // and/or move string _endpoint field in non-readonly state and ensure that
        // each ServiceClient is attached to a different endpoint.
        protected virtual TResult Do<TResult>(Func<ILocalNodeControllerService, TResult> action)
        {
            using (var proxy = new ServiceClient<ILocalNodeControllerService>(_endpoint))
            {
                return action(proxy.Service);
            }
        }
    }
}
