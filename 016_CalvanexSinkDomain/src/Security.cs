/*
 * Decrypts a base64 API key with XSalsa20-Poly1305 and the key bytes built into the method.
 */
using System;
using System.Linq;
using System.Text;
using NaCl;

namespace Calvanex.Sink.Domain
{
    public static class Security
    {
        /// <summary>
        /// The decoded bytes are a 24-byte nonce followed by ciphertext with a 16-byte tag, so 50
        /// bytes yield a 10-byte key. Fewer than 40 bytes give a negative length and throw. A
        /// failed tag check throws a bare Exception.
        /// </summary>
        public static string DecryptRosMinTrudApiKey(string encrypted)
        {
            var secretKey = Encoding.ASCII.GetBytes("SECRET_KEY_PLACEHOLDER_32_BYTES_");

            using var xSalsa20Poly1305 = new XSalsa20Poly1305(secretKey);
            var encryptedBytes = Convert.FromBase64String(encrypted);
            var nonce = encryptedBytes.Take(24).ToArray();
            var message = encryptedBytes.Skip(24).ToArray();
            var decryptedMessage = new byte[message.Length - 16];

            if (!xSalsa20Poly1305.TryDecrypt(decryptedMessage, message, nonce))
            {
                throw new Exception();
            }
            return Encoding.UTF8.GetString(decryptedMessage, 0, decryptedMessage.Length);
        }
    }
}
