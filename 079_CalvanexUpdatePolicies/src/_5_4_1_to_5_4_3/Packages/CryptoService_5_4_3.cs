/*
 * Builds Rijndael transforms with a 256-bit block and key, CBC mode and PKCS7 padding, deriving
 * key and IV from four distribution id bytes. The bytes come from the constructor, either directly
 * or via FromHexString. When none were given, they come from the distribution info provider on
 * each CreateCryptoTransform call. The constructors chain: the provider constructor passes null
 * bytes, and the parameterless one passes a null provider.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using JALNOTIX.Core.Security;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public class CryptoService_5_4_3 : ICryptoService_5_4_3
    {
        private readonly byte[] _bytes;
        private readonly SymmetricAlgorithm _algorithm;
        private readonly IDistributionInfoProvider_5_4_3 _distributionInfoProvider;

        public CryptoService_5_4_3() : this(null as IDistributionInfoProvider_5_4_3)
        {
        }

        public CryptoService_5_4_3(IDistributionInfoProvider_5_4_3 distributionInfoProvider) : this(null as byte[])
        {
            _distributionInfoProvider = distributionInfoProvider;
        }

        public CryptoService_5_4_3(byte[] bytes)
        {
            _bytes = bytes;
            _algorithm = new RijndaelManaged();
            _algorithm.Padding = PaddingMode.PKCS7;
            _algorithm.Mode = CipherMode.CBC;
            _algorithm.BlockSize = 256;
            _algorithm.KeySize = 256;
        }

        /// <summary>
        /// Collects letters and digits two at a time and parses each pair as hex, skipping
        /// separators, so '0a-1b' gives 0x0a, 0x1b. A leftover single character throws
        /// InvalidOperationException; a letter outside a–f makes Convert.ToByte throw
        /// FormatException.
        /// </summary>
        public static CryptoService_5_4_3 FromHexString(string hexString)
        {
            var buf = new List<byte>();
            var cur = string.Empty;
            foreach (var c in hexString)
            {
                if (!char.IsLetterOrDigit(c)) continue;
                cur += c;
                if (cur.Length != 2) continue;
                buf.Add(Convert.ToByte(cur, 16));
                cur = string.Empty;
            }

            if (cur.Length > 0)
            {
                throw new InvalidOperationException("Incorrect distributionId format");
            }

            return new CryptoService_5_4_3(buf.ToArray());
        }

        public ICryptoTransform CreateCryptoTransform(CryptoDirection direction)
        {
            var bytes = _bytes;
            // With no bytes given, the provider is queried on every call. A null result throws
            // FileNotFoundException; otherwise the bytes come from GetDistributionIdBytes.
            if (bytes == null)
            {
                var distributionInfo = _distributionInfoProvider.Get();
                if (distributionInfo == null) throw new System.IO.FileNotFoundException("Distribution information wasn't found");
                bytes = distributionInfo.GetDistributionIdBytes();
            }
            // The 32-byte key repeats each of bytes[0] to bytes[3] four times, each copy followed
            // by a zero byte. XOR with 0x00 leaves a byte unchanged, and fewer than four bytes
            // throws IndexOutOfRangeException.
            var key = new byte[]
            {
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00
            };
            // The 32-byte IV matches the 256-bit block: it is the key pattern shifted right by
            // one, starting with a zero byte and dropping the key's final zero.
            var iv = new byte[]
            {
                0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[0]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[1]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[2]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3]), 0x00,
                (byte) (0x00 ^ bytes[3])
            };

            if (direction == CryptoDirection.Encrypt)
            {
                return _algorithm.CreateEncryptor(key, iv);
            }
            if (direction == CryptoDirection.Decrypt)
            {
                return _algorithm.CreateDecryptor(key, iv);
            }

            // Any direction other than Encrypt or Decrypt yields null.
            return null;
        }
    }
}
