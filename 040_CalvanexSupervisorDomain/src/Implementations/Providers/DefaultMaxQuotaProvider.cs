/*
 * Works only on the GlobalStorage rows passed in and loads nothing itself. The exclusivity check
 * comes first. Then the default node's root activation key row is deserialized, and its encrypted
 * quota is decrypted and parsed. Each missing or unreadable step falls back to 0 with a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.ValueObjects;
using Calvanex.Supervisor.Shared;

using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Domain.Implementations.Providers
{
    /// <summary>
    /// An exclusive install has no limit (-1). Otherwise the quota is the encrypted quota of the
    /// root activation key info stored for the default node; without a readable one it is 0, so
    /// no custom node is started.
    /// </summary>
    public class DefaultMaxQuotaProvider : IMaxQuotaProvider
    {
        /// <summary>
        /// Matched with EndsWith, so any prefix before it is accepted.
        /// </summary>
        private const string RootActivationKeyInfoKeySuffix = "::Calvanex.Domain.Common.RootActivationKeyInfo";
        private readonly IExclusiveActivationChecker _exclusiveActivationChecker;
        private readonly ICryptoProvider _cryptoProvider;
        private readonly IDeserializer _deserializer;
        private readonly ILogger _log;

        public DefaultMaxQuotaProvider(IExclusiveActivationChecker exclusiveActivationChecker, ICryptoProvider cryptoProvider,
                                       IDeserializer deserializer, ILogger log)
        {
            _exclusiveActivationChecker = exclusiveActivationChecker;
            _cryptoProvider = cryptoProvider;
            _deserializer = deserializer;
            _log = log;
        }

        public int Get(ICollection<KVPartition> kvPartitions)
        {
            if (_exclusiveActivationChecker.IsExclusive())
            {
                return -1;
            }

            // Guid.Empty marks the default node, and the first matching row wins. A null Key is
            // compared as empty, so it never matches and never throws.
            KVPartition entry = kvPartitions.FirstOrDefault(e => e.NodeId == Guid.Empty && (e.Key ?? "").EndsWith(RootActivationKeyInfoKeySuffix));
            // A missing row or a blank Value skips deserialization and leaves the info null.
            RootActivationKeyInfo info = string.IsNullOrWhiteSpace(entry?.Value) ? null : _deserializer.Deserialize<RootActivationKeyInfo>(entry.Value);
            if (string.IsNullOrWhiteSpace(info?.EncryptedQuota))
            {
                _log.LogWarning("There is no root activation key info: the quota of custom nodes is 0.");
                return 0;
            }

            try
            {
                // Decrypted text "25" gives 25. Text that is not an integer makes int.Parse throw
                // and ends as 0. Decrypted "-1" also passes through and means no limit.
                return int.Parse(_cryptoProvider.Decrypt(info.EncryptedQuota));
            }
            catch (Exception e)
            {
                _log.LogWarning($"Root activation key info cannot be read, the quota of custom nodes is 0: [{e.Message}].");
                return 0;
            }
        }
    }
}
