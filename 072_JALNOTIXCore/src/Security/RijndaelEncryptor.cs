using System.Security.Cryptography;
using System.Text;

namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// Rijndael in CBC mode with the fixed key and IV that the notification sink decrypts stored
    /// SMTP passwords with (Calvanex.Sink.Domain EmailNotificationSmtpSettings.GetDecryptedPassword).
    /// </summary>
    public class RijndaelEncryptor : IEncryptor
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");

        public byte[] Encrypt(byte[] data)
        {
            using (var rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
            using (var encryptor = rijndael.CreateEncryptor(Key, Iv))
            {
                return encryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public byte[] Decrypt(byte[] data)
        {
            using (var rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
            using (var decryptor = rijndael.CreateDecryptor(Key, Iv))
            {
                return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
