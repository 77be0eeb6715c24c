/*
 * Creates Rijndael encryptors and decryptors whose key and IV come from the first four bytes of an
 * identifier. The bytes are given at construction, either directly or parsed by FromHexString. If
 * none were given, CreateCryptoTransform fetches them on each call, from the injected provider or
 * else from the executing module's distribution info.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;

namespace Calvanex.Courses.Security
{
    public class CryptoService : ICryptoService
    {
        /// <summary>
        /// Null until given; while null, the identifier is fetched fresh on each transform.
        /// </summary>
        private byte[] _bytes;
        private SymmetricAlgorithm _algorithm;
        private IDistributionInfoProvider _distributionInfoProvider;

        public CryptoService()
            : this(default(byte[]))
        {
        }

        public CryptoService(byte[] bytes)
        {
            _bytes = bytes;
            _algorithm = new RijndaelManaged();
            _algorithm.Padding = PaddingMode.PKCS7;
            _algorithm.Mode = CipherMode.CBC;
            // A 256-bit block and a 256-bit key require the 32-byte key and IV built in
            // CreateCryptoTransform.
            _algorithm.BlockSize = 256;
            _algorithm.KeySize = 256;
        }

        /// <summary>
        /// The key comes from the distribution info the provider gives, read when a transform is
        /// created.
        /// </summary>
        public CryptoService(IDistributionInfoProvider distributionInfoProvider)
            : this(default(byte[]))
        {
            _distributionInfoProvider = distributionInfoProvider;
        }

        public static CryptoService FromHexString(string hexString)
        {
            var result = new List<byte>();
            var s = string.Empty;

            foreach (var e in hexString)
            {
                // Non-alphanumeric characters are skipped, so separators may appear anywhere:
                // "0A-1B" gives {0x0A, 0x1B}. A letter beyond f makes Convert.ToByte throw
                // FormatException.
                if (!Char.IsLetterOrDigit(e))
                    continue;

                s += e;

                if (s.Length == 2)
                {
                    result.Add(Convert.ToByte(s, 16));
                    s = string.Empty;
                }
            }

            // An odd count of kept characters leaves half a byte unpaired.
            if (s.Length > 0)
                throw new InvalidOperationException("Incorrect distributionId format");

            return new CryptoService(result.ToArray());
        }

        public ICryptoTransform CreateCryptoTransform(CryptoDirection direction)
        {
            var id = _bytes;
            if (_bytes == null)
            {
                // The provider takes precedence over the module context; a null result is reported
                // as FileNotFoundException.
                var info = _distributionInfoProvider != null ? _distributionInfoProvider.Get() : PContext.ExecutingModule.Context.DistributionInfo;

                if (info == null)
                    throw new System.IO.FileNotFoundException("Distribution information wasn't found");

                id = info.GetDistributionIdBytes();
            }

            // Each of id[0]..id[3] in turn fills four even positions, with zeros between them; XOR
            // with zero keeps the byte as it is. An identifier shorter than four bytes throws
            // IndexOutOfRangeException.
            byte[] key = new byte[]
            {
                (Byte)(0x00 ^ id[0]), 0x00, (Byte)(0x00 ^ id[0]), 0x00,
                (Byte)(0x00 ^ id[0]), 0x00, (Byte)(0x00 ^ id[0]), 0x00,
                (Byte)(0x00 ^ id[1]), 0x00, (Byte)(0x00 ^ id[1]), 0x00,
                (Byte)(0x00 ^ id[1]), 0x00, (Byte)(0x00 ^ id[1]), 0x00,
                (Byte)(0x00 ^ id[2]), 0x00, (Byte)(0x00 ^ id[2]), 0x00,
                (Byte)(0x00 ^ id[2]), 0x00, (Byte)(0x00 ^ id[2]), 0x00,
                (Byte)(0x00 ^ id[3]), 0x00, (Byte)(0x00 ^ id[3]), 0x00,
                (Byte)(0x00 ^ id[3]), 0x00, (Byte)(0x00 ^ id[3]), 0x00
            };

            // Same pattern shifted right by a leading zero, with the final zero dropped, so it is
            // still 32 bytes.
            byte[] iv = new byte[]
            {
                0x00,
                (Byte)(0x00 ^ id[0]), 0x00, (Byte)(0x00 ^ id[0]), 0x00,
                (Byte)(0x00 ^ id[0]), 0x00, (Byte)(0x00 ^ id[0]), 0x00,
                (Byte)(0x00 ^ id[1]), 0x00, (Byte)(0x00 ^ id[1]), 0x00,
                (Byte)(0x00 ^ id[1]), 0x00, (Byte)(0x00 ^ id[1]), 0x00,
                (Byte)(0x00 ^ id[2]), 0x00, (Byte)(0x00 ^ id[2]), 0x00,
                (Byte)(0x00 ^ id[2]), 0x00, (Byte)(0x00 ^ id[2]), 0x00,
                (Byte)(0x00 ^ id[3]), 0x00, (Byte)(0x00 ^ id[3]), 0x00,
                (Byte)(0x00 ^ id[3]), 0x00, (Byte)(0x00 ^ id[3])
            };

            switch (direction)
            {
                case CryptoDirection.Encrypt:
                    return _algorithm.CreateEncryptor(key, iv);
                case CryptoDirection.Decrypt:
                    return _algorithm.CreateDecryptor(key, iv);
            }

            // Any other direction value returns null.
            return null;
        }
    }
}
