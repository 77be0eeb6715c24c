using System.ServiceModel;

namespace Calvanex.Core.Watchdog
{
    /// <summary>
    /// Контракт сервиса контроллера локальных нод
    /// </summary>
    [ServiceContract]
    public interface IWatchdogServiceContract
    {
        [OperationContract]
        bool Register(string name, int port);

        [OperationContract]
        bool Unregister(string name);
    }
}
