/*
 * Decides whether the nodes go through the proxy. It loads all GlobalStorage rows in a new
 * dependency injection scope, picks the default node's proxy settings row by key suffix and reads
 * its UseProxyServer flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.Repositories;

using Microsoft.Extensions.DependencyInjection;

namespace Calvanex.Supervisor.Domain.Implementations.Providers
{
    /// <summary>
    /// Reads the proxy server settings the catalogue keeps in GlobalStorage for the default node.
    /// </summary>
    public class NginxSettingsProvider : INginxSettingsProvider
    {
        private const string ProxyServerSettingsKeySuffix = "::Calvanex.Domain.Common.Nodes.ProxyServerSettings";
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly IDeserializer _deserializer;

        public NginxSettingsProvider(IServiceScopeFactory scopeFactory, IDeserializer deserializer)
        {
            _scopeFactory = scopeFactory;
            _deserializer = deserializer;
        }

        private class ProxyServerSettings
        {
            public bool UseProxyServer { get; set; }
        }

        public async Task<bool> UseProxyAsync()
        {
            using IServiceScope scope = _scopeFactory.CreateScope();
            // A scope per call lets the scoped repository be released when the method returns.
            // Every call reloads every row.
            ICollection<KVPartition> partitions = await scope.ServiceProvider.GetRequiredService<IReadOnlyEntityRepository<KVPartition>>().GetAllAsync();
            KVPartition entry = partitions.FirstOrDefault(e => e.NodeId == Guid.Empty && (e.Key ?? "").EndsWith(ProxyServerSettingsKeySuffix));

            // A missing row, a blank value or a null deserialization result each give false.
            return !string.IsNullOrWhiteSpace(entry?.Value) && (_deserializer.Deserialize<ProxyServerSettings>(entry.Value)?.UseProxyServer ?? false);
        }
    }
}
