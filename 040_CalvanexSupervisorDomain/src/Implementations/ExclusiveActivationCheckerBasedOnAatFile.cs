/*
 * Gets the distribution info from one provider and the keyed algorithm from another, then decrypts
 * the whole activation file and accepts it only on an exact byte match. Every missing input and
 * every failure ends as false, never as an exception, so the quota lookup can call it without a
 * guard.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.ValueObjects;
using Calvanex.Supervisor.Shared;

using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Domain.Implementations
{
    /// <summary>
    /// The install counts as exclusive only when modules/Calvanex/Calvanex.aat decrypts to the
    /// prefix GUID bytes, the distribution id bytes and the postfix GUID bytes.
    /// </summary>
    public class ExclusiveActivationCheckerBasedOnAatFile : IExclusiveActivationChecker
    {
        /// <summary>
        /// Fixed values whose 16-byte forms come before and after the distribution id in the
        /// expected plaintext.
        /// </summary>
        private static readonly Guid Prefix = new Guid("17a45dc2-6b10-40a1-b2cc-9326adc04665");
        private static readonly Guid Postfix = new Guid("b4bb64aa-dcc2-4572-ba13-acfbb6d0b5d8");
        private readonly ICryptoProvider _cryptoProvider;
        private readonly IDistributionInfoProvider _distributionInfoProvider;
        private readonly ILogger _log;

        public ExclusiveActivationCheckerBasedOnAatFile(ICryptoProvider cryptoProvider, IDistributionInfoProvider distributionInfoProvider, ILogger log)
        {
            _cryptoProvider = cryptoProvider;
            _distributionInfoProvider = distributionInfoProvider;
            _log = log;
        }

        public bool IsExclusive()
        {
            DistributionInfo distributionInfo = _distributionInfoProvider.Get();
            // The path is resolved against the current working directory, so the result depends on
            // the directory the supervisor was started from.
            string path = Path.Combine(Directory.GetCurrentDirectory(), "modules", "Calvanex", "Calvanex.aat");
            if (distributionInfo == null || !File.Exists(path))
            {
                return false;
            }

            try
            {
                byte[] data = File.ReadAllBytes(path);
                using SymmetricAlgorithm algorithm = _cryptoProvider.Get();
                using ICryptoTransform decryptor = algorithm.CreateDecryptor();
                // TransformFinalBlock decrypts the whole file in one call; a wrong key or bad
                // padding throws and goes to the catch.
                byte[] plain = decryptor.TransformFinalBlock(data, 0, data.Length);

                // Guid.ToByteArray gives 16 bytes per GUID, and SequenceEqual needs equal length
                // and order. With a 16-byte distribution id, the plaintext must be exactly 48
                // bytes.
                return Prefix.ToByteArray()
                             .Concat(distributionInfo.GetDistributionIdAsBytes())
                             .Concat(Postfix.ToByteArray())
                             .SequenceEqual(plain);
            }
            catch (Exception e)
            {
                // A failed read, decryption or id conversion is logged as a warning and treated as
                // not exclusive.
                _log.LogWarning($"Exclusive activation file [{path}] cannot be read: [{e.Message}].");
                return false;
            }
        }
    }
}
