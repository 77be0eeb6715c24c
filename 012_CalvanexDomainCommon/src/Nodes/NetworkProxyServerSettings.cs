using System.Runtime.Serialization;

namespace Calvanex.Domain.Common.Nodes
{
    /// <summary>
    /// Содержит информацию о настройках сетевого прокси-сервера
    /// </summary>
    [DataContract]
    public class NetworkProxyServerSettings
    {
        /// <summary>
        /// Признак использовать для подключения к РЭО сетевой прокси-сервер.
        /// </summary>
        [DataMember]
        public virtual bool UseNetworkProxyServerSettings { get; set; }
        /// <summary>
        /// Адрес прокси-сервера.
        /// </summary>
        [DataMember]
        public virtual string ProxyAddress { get; set; }
        /// <summary>
        /// Обходить прокси-сервер для локальных адресов.
        /// </summary>
        [DataMember]
        public virtual bool BypassProxyOnLocal { get; set; }
        /// <summary>
        /// Логин прокси-сервера.
        /// </summary>
        [DataMember]
        public virtual string ProxyLogin { get; set; }
        /// <summary>
        /// Пароль прокси-сервера.
        /// </summary>
        [DataMember]
        public virtual string ProxyPassword { get; set; }
		/// <summary>
		/// Признак автоматически определять липию сетевого прокси-сервера.
		/// </summary>
		[DataMember]
        public virtual bool AutoDetectSystemProxyServer { get; set; }
    }
}
