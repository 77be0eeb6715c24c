using System.Diagnostics;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Управляет созданием и завершением процесса, представляющего локальную ноду.
    /// </summary>
    public interface ILocalNodeProcessManager
    {
        /// <summary>
        /// Создает нод-процесс для запуска.
        /// </summary>
        /// <param name="localNodeInfo"></param>
        /// <returns></returns>
        Process CreateProcess(NodeInfo localNodeInfo);

        /// <summary>
        /// Выполняет закрытие нод-процесса, привлекая его владельца
        /// </summary>
        /// <param name="localNodeInfo"></param>
        /// <param name="process"></param>
        void Finalize(NodeInfo localNodeInfo, Process process);
    }

}
