using System;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Supervisor.Shared
{
    public static class CryptoProviderExtensions
    {
        /// <summary>
        /// Decrypts a base64 text into UTF-8 text; throws when the text is not base64 or does not
        /// decrypt with the provider's key.
        /// </summary>
        public static string Decrypt(this ICryptoProvider cryptoProvider, string base64)
        {
            byte[] data = Convert.FromBase64String(base64);
            using SymmetricAlgorithm algorithm = cryptoProvider.Get();
            using ICryptoTransform decryptor = algorithm.CreateDecryptor();
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }
}
