using System.Runtime.Serialization;

namespace Calvanex.Domain.Common
{
	/// <summary>
	/// Содержит общую информацию о корневом ключе активации
	/// </summary>
	[DataContract]
	public class RootActivationKeyInfo
	{
		/// <summary>
		/// Квота
		/// </summary>
		[DataMember]
		public string EncryptedQuota { get; set; }
		/// <summary>
		/// Признак итернет версии
		/// </summary>
		[DataMember]
		public string EncryptedIsInternetVersion { get; set; }
	}
}
