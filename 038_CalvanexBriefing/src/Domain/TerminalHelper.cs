/*
 * Builds a host token as lowercase hex SHA-256 over the binding key's bytes followed by the GUID's
 * 16 bytes, and returns an empty string when no registration key is given.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Calvanex.Briefing.Domain
{
    public static class TerminalHelper
    {
        public static string GenerateHostToken(string hostBindingKey, Guid? RegistrationKey)
        {
            if (RegistrationKey == null) return string.Empty;
            // Encoding.Default follows the system code page on .NET Framework, so non-ASCII keys
            // can hash differently across machines.
            var bindingKeyBytes = Encoding.Default.GetBytes(hostBindingKey);
            var registrationKeyBytes = RegistrationKey.Value.ToByteArray();
            var allBytes = new byte[bindingKeyBytes.Length + registrationKeyBytes.Length];
            Buffer.BlockCopy(bindingKeyBytes, 0, allBytes, 0, bindingKeyBytes.Length);
            Buffer.BlockCopy(registrationKeyBytes, 0, allBytes, bindingKeyBytes.Length, registrationKeyBytes.Length);
            var sha = new SHA256Managed();
            // The result is always 64 lowercase hex characters.
            return BitConverter.ToString(sha.ComputeHash(allBytes)).Replace("-", "").ToLower();
        }
    }
}
