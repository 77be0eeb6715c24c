/*
 * Crypto service that hands out a new pass-through transform for either direction, leaving data
 * unchanged.
 */
using System.Security.Cryptography;
using JALNOTIX.Core.Security;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public class NoEncryptionCryptoService_5_4_3 : ICryptoService_5_4_3
    {
        public ICryptoTransform CreateCryptoTransform(CryptoDirection direction)
        {
            return new NoEncriptionCryptoTransform_5_4_3();
        }
    }

}
