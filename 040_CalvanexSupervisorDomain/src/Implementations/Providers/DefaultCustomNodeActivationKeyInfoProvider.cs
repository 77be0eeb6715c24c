/*
 * Turns an activation key into its info in three steps: base64 decoding, decryption with the
 * injected provider and Newtonsoft JSON parsing. Any failure is logged as a warning and gives
 * null.
 */
using System;

using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.ValueObjects;
using Calvanex.Supervisor.Shared;

using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Calvanex.Supervisor.Domain.Implementations.Providers
{
    /// <summary>
    /// A custom node's activation key is its info (JSON) encrypted and written in base64.
    /// </summary>
    public class DefaultCustomNodeActivationKeyInfoProvider : ICustomNodeActivationKeyInfoProvider
    {
        private readonly ICryptoProvider _cryptoProvider;
        private readonly ILogger _log;

        public DefaultCustomNodeActivationKeyInfoProvider(ICryptoProvider cryptoProvider, ILogger log)
        {
            _cryptoProvider = cryptoProvider;
            _log = log;
        }

        public CustomNodeActivationKeyInfo Get(string activationKey)
        {
            try
            {
                // A null key makes the base64 decoding throw, so it also ends in the catch. A key
                // that decrypts to the JSON text "null" returns null without a warning.
                return JsonConvert.DeserializeObject<CustomNodeActivationKeyInfo>(_cryptoProvider.Decrypt(activationKey));
            }
            catch (Exception e)
            {
                _log.LogWarning($"Node activation key cannot be read: [{e.Message}].");
                return null;
            }
        }
    }
}
