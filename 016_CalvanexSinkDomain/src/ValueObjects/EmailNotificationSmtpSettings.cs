/*
 * Mail server connection settings; the password is stored encrypted and decrypted on demand.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class EmailNotificationSmtpSettings
    {
        public Transport Transport { get; set; }

        public string ServerName { get; set; }

        public int ServerPort { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public bool UseSsl { get; set; }

        public string GetDecryptedPassword()
        {
            // Null or blank passwords are returned unchanged.
            if (string.IsNullOrWhiteSpace(Password))
            {
                return Password;
            }
            
            // Decodes base64, then decrypts with AES in CBC mode using the key and IV bytes built
            // into the method. Each pair of decrypted bytes becomes one UTF-16 char, so 12 bytes
            // yield a 6-character password.
            byte[] encryptedTextBytes = Convert.FromBase64String(Password);
            using var keyService = new RijndaelManaged();
            keyService.Mode = CipherMode.CBC;
            byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
            byte[] iv = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
            using var decryptor = keyService.CreateDecryptor(key, iv);
            byte[] decodedBytes = decryptor.TransformFinalBlock(encryptedTextBytes, 0, encryptedTextBytes.Length);
            char[] decodedChars = new char[decodedBytes.Length / sizeof(char)];
            Buffer.BlockCopy(decodedBytes, 0, decodedChars, 0, decodedBytes.Length);
            return new string(decodedChars);

        }

        /// <summary>
        /// Lists every setting except the password.
        /// </summary>
        public string Print() => $"Server: [{ServerName}] Port: [{ServerPort}] Transport: [{Transport}] useTLS: [{UseSsl}] Login: [{Login}]";

    }
}
