/*
 * Produces lowercase hexadecimal digests: SHA-256 of a file or a stream, and MD5 of a string's
 * UTF-8 bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Calvanex.Briefing
{
    public static class Hasher
    {
        public static string ComputeHash(string fileName)
        {
            using (var stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                return ComputeHash(stream);
        }

        /// <summary>
        /// Reads the stream to its end through a 32 KB buffer, then seeks back to the start so the
        /// caller can read it again, which requires a seekable stream. BitConverter's dashed
        /// uppercase output is stripped and lowered to 64 hex characters.
        /// </summary>
        public static string ComputeHash(Stream s)
        {
            var bs = new BufferedStream(s, 32768);
            using (var sha256 = SHA256.Create())
            {
                var hashBytes = sha256.ComputeHash(bs);
                s.Seek(0, SeekOrigin.Begin);
                return BitConverter.ToString(hashBytes).Replace("-", "").ToLower();
            }
        }

        public static string ComputeMD5Hash(string content)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                // The x2 format gives two lowercase hex digits per byte, so the 16-byte digest
                // becomes 32 characters.
                var hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(content));
                var builder = new System.Text.StringBuilder();
                foreach (var b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }
    }
}
