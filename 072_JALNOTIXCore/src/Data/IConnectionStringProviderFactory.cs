namespace JALNOTIX.Core.Data
{
    // Зачем нужен: провайдер строки подключения конкретной БД фильтала
    public interface IConnectionStringProviderFactory
    {
        /// <summary>
        /// nodeName selects which node's database the provider targets.
        /// </summary>
        IConnectionStringProvider CreateProvider(string nodeName);
    }
}
