using System.ServiceModel;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Контракт сервиса контроллера локальных нод
    /// </summary>
    [ServiceContract]
    public interface ILocalNodeControllerService
    {
        /// <summary>
        /// Возвращает список всех нод, зарегистрированных в кластере, с их состоянием.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        LocalNodeStateInfo[] GetAllNodes();

        /// <summary>
        /// Возвращает список запущенных нод
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        NodeInfo[] GetRunningNodes();

        /// <summary>
        /// Запускает ноду, возвращая управление только после того, как нода будет запущена (или не будет).
        /// </summary>
        /// <param name="node"></param>
        [OperationContract]
        LocalNodeResult Start(string node);

        /// <summary>
        /// Завершает работу ноды, возвращая управление только после того, как нода будет остановлена (или не будет).
        /// </summary>
        /// <param name="node"></param>
        [OperationContract]
        LocalNodeResult Stop(string node);

        /// <summary>
        /// Останавливает, а потом запускает ноду.  
        /// </summary>
        [OperationContract]
        LocalNodeResult Restart();

        [OperationContract]
        LocalNodeResult UpdateNodeInfo(LocalNodeInfo node);

        [OperationContract]
        LocalNodeResult UpdateMaterials();

        [OperationContract]
        LocalNodeResult CreateBackup(bool IsBackupMaterials);

        [OperationContract]
        LocalNodeResult RestoreBackup(string selectedBackup);

        /// <summary>
        /// Запускает планировщик и обработчик почтовой рассылки
        /// </summary>
        /// <param name="transport">транспорт для рассылки</param>
        /// <returns></returns>
        [OperationContract]
        LocalNodeResult StartLocalNotificationSchedulerAndWorker(TransportType transport);

        /// <summary>
        /// Останавливает все дочерние процессы: Scheduler и Worker
        /// </summary>
        [OperationContract]
        LocalNodeResult StopAllLocalNotificationProcesses();

        /// <summary>
        /// Изменение настроек сервера рассылок
        /// </summary>
        /// <param name="transport">транспорт для рассылки</param>
        [OperationContract]
        LocalNodeResult ChangeNotificationWorker(TransportType transport);

        /// <summary>
        /// Очищает закачанные бекапы
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        LocalNodeResult RemoveBackups();
    }
}
