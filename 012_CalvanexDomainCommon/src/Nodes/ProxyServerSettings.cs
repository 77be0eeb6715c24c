using System.Runtime.Serialization;

namespace Calvanex.Domain.Common.Nodes
{
	/// <summary>
	/// Содержит информацию о настройках прокси-сервера
	/// </summary>
	[DataContract]
	public class ProxyServerSettings
	{
		/// <summary>
		/// Признак использовать для подключения к учебному заведению прокси-сервер.
		/// </summary>
		[DataMember]
		public virtual bool UseProxyServer { get; set; }
		/// <summary>
		/// Адрес доменного имени прокси-сервера.
		/// </summary>
		[DataMember]
		public virtual string DefaultHostname { get; set; }
		/// <summary>
		/// Признак запретить обращения к API извне (только в роли прокси-сервера).
		/// </summary>
		[DataMember]
		public virtual bool DenyAccessApi { get; set; }
		/// <summary>
		/// Признак обработки ограничения числа попыток аутентификации.
		/// </summary>
		[DataMember]
		public virtual bool LimitingAuthenticationAttempts { get; set; }
		/// <summary>
		/// Признак использования HTTPS.
		/// </summary>
		[DataMember]
		public virtual bool UseHttps { get; set; }
		/// <summary>
		/// Признак использования кодового фразового файла.
		/// </summary>
		[DataMember]
		public virtual bool UsePassphraseFile { get; set; }
	}
}
