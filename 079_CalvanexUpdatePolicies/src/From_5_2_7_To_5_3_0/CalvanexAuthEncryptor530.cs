using JALNOTIX.Core.Security;

namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	/// <summary>
	/// The authentication service's encryption of stored LDAP scheme passwords, as of 5.3.0.
	/// </summary>
	public class CalvanexAuthEncryptor530 : IEncryptor
	{
		public byte[] Encrypt(byte[] data)
		{
			return CalvanexAuth.Encrypt(data);
		}

		public byte[] Decrypt(byte[] data)
		{
			return CalvanexAuth.Decrypt(data);
		}
	}
}
