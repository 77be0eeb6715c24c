/*
 * Rijndael in CBC mode, with the key and IV taken from two virtual methods. The 5.3.0 policy uses
 * it to decrypt LDAP passwords stored by the monolith app.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using JALNOTIX.Core.Security;

namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	public class CalvanexMonolitAppEncryptor530 : IEncryptor
	{
		/// <summary>
		/// 16 bytes, giving a 128-bit key; a subclass can override it.
		/// </summary>
		protected virtual byte[] GetKey()
		{
			return new byte[]
			{
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00
			};
		}

		protected virtual byte[] GetIv()
		{
			return new byte[]
			{
				0x01,
				0x02,
				0x03,
				0x04,
				0x05,
				0x06,
				0x07,
				0x08,
				0x09,
				0x10,
				0x11,
				0x12,
				0x13,
				0x14,
				0x15,
				0x16
			};
		}

		public byte[] Encrypt(byte[] data)
		{
			using var cryptoProvider = new RijndaelManaged {Mode = CipherMode.CBC};
			using ICryptoTransform encryptor = cryptoProvider.CreateEncryptor(GetKey(), GetIv());

			using var memoryStream = new MemoryStream();
			using var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

			cryptoStream.Write(data, offset: 0, count: data.Length);
			// Writes the padded last block before the stream bytes are read.
			cryptoStream.FlushFinalBlock();

			return memoryStream.ToArray();
		}

		public byte[] Decrypt(byte[] data)
		{
			using var cryptoProvider = new RijndaelManaged {Mode = CipherMode.CBC};
			using ICryptoTransform decryptor = cryptoProvider.CreateDecryptor(GetKey(), GetIv());

			using var memoryStream = new MemoryStream(data);
			using var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

			// Plaintext is never longer than the ciphertext, so data.Length bytes always suffice.
			var buffer = new byte[data.Length];

			int readBytesCount = 0;
			int read;
			// Read may return fewer bytes than asked, so the loop runs until it returns 0. Take
			// then drops the unused tail of the buffer.
			while ((read = cryptoStream.Read(buffer, readBytesCount, buffer.Length - readBytesCount)) > 0)
			{
				readBytesCount += read;
			}
			return buffer
				.Take(readBytesCount)
				.ToArray();
		}
	}
}
