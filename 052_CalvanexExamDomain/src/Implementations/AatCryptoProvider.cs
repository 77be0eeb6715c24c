/*
 * Builds a Rijndael cipher set up for CBC mode with PKCS7 padding and a 256-bit key. It uses a
 * fixed 32-byte key and a fixed 16-byte IV. Each call returns a new instance that the caller owns.
 */
using System.Security.Cryptography;

namespace Calvanex.Exam.Domain.Implementations
{
    public class AatCryptoProvider : ICryptoProvider
    {
        public RijndaelManaged Get()
        {
            var oRijndalManaged = new RijndaelManaged();
            oRijndalManaged.Padding = PaddingMode.PKCS7;
            oRijndalManaged.Mode = CipherMode.CBC;
            oRijndalManaged.KeySize = 256;
            oRijndalManaged.Key = new byte[32] /* KEY_PLACEHOLDER */;
            oRijndalManaged.IV = new byte[16] /* IV_PLACEHOLDER */;

            return oRijndalManaged;
        }
    }
}
