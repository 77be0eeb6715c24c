using System.Security.Cryptography;

using Calvanex.Supervisor.Shared;

namespace Calvanex.Supervisor.Domain.Implementations.Providers
{
    /// <summary>
    /// AES-256 (CBC, PKCS7). The vendor's key and IV are not part of this repository: they stand
    /// here as placeholders, as in the exam service's providers, so nothing the vendor encrypted
    /// decrypts.
    /// </summary>
    public class CustomNodeActivationKeyCryptoProvider : ICryptoProvider
    {
        public SymmetricAlgorithm Get()
        {
            Aes aes = Aes.Create();
            aes.Padding = PaddingMode.PKCS7;
            aes.Mode = CipherMode.CBC;
            aes.KeySize = 256;
            aes.Key = new byte[32] /* KEY_PLACEHOLDER */;
            aes.IV = new byte[16] /* IV_PLACEHOLDER */;

            return aes;
        }
    }
}
