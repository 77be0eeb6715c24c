using System;
using System.Linq;
using System.Text;
using Sodium;

namespace JALNOTIX.Core.Security
{
	/// <summary>
	/// Secrets handed to the authentication service (LDAP scheme passwords) in the form it stores
	/// and decrypts them: Base64 of a 24-byte nonce followed by the XSalsa20-Poly1305 box of the
	/// UTF-8 text under the service's key.
	/// </summary>
	public static class CalvanexAuth
	{
		// The authentication service's key (its Security.DecryptPassword): 32 zero bytes.
		private static readonly byte[] Key = new byte[32];

		public static string EncryptPassword(string password)
		{
			return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(password ?? string.Empty)));
		}

		/// <summary>
		/// The nonce followed by the box (its 16-byte tag first).
		/// </summary>
		public static byte[] Encrypt(byte[] data)
		{
			var nonce = SecretBox.GenerateNonce();
			return nonce.Concat(SecretBox.Create(data, nonce, Key)).ToArray();
		}

		public static byte[] Decrypt(byte[] data)
		{
			return SecretBox.Open(data.Skip(24).ToArray(), data.Take(24).ToArray(), Key);
		}
	}
}
