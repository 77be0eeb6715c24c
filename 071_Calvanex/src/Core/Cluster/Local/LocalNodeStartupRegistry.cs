/*
 * Keeps an in-memory, case-insensitive map of known nodes, seeded with one default node whose port
 * comes from BaseConfiguration in the module's PostgreSQL database. The constructor builds a
 * session manager, stores a default briefing port when none is saved, and releases the session. It
 * then keeps the manager for UpdateNodePortFromDB, which rereads the port without cache and
 * replaces the default entry through Update. Include and Exclude throw NotSupportedException.
 */
using Calvanex.Configuration;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;

namespace Calvanex.Core.Cluster.Local
{
    public class LocalNodeStartupRegistry : ILocalNodeStartupRegistry
    {
        private const int FileWriteRetreisCount = 5;
        private const int FileWriteRetriesDelay = 100;

        private IDictionary<string, NodeInfo> _nodesInfo;
        private ISessionManager _sessionManager;

        public LocalNodeStartupRegistry(IModule module)
        {
            _nodesInfo = new Dictionary<string, NodeInfo>( StringComparer.OrdinalIgnoreCase );

            ISessionManager sessionManager = CreateSessionManager(module);
            _sessionManager = sessionManager;

            BaseConfiguration baseConfiguration = Config.Get<BaseConfiguration>(sessionManager);
            // A stored port of 0 means unset, so Platform.DefaultPort is saved and later reads see
            // it.
            if (baseConfiguration.BriefingPort == 0)
            {
                baseConfiguration.BriefingPort = Platform.DefaultPort;
                Config.Set(baseConfiguration, sessionManager);
            }
            sessionManager.Release();

            DefaultNodeInfo dni = new DefaultNodeInfo
            {
                Name = Platform.DefaultNodeName,
                Port = baseConfiguration.BriefingPort,
            };
            _nodesInfo.Add(dni.Name, dni);
        }
        public IDictionary<string, NodeInfo> AllNodes
        {
            get { return _nodesInfo; }
        }

        public void Include(string name, int port)
        {
            throw new NotSupportedException();
        }

        public void Exclude(string name)
        {
            throw new NotSupportedException();
        }

        public void Update(NodeInfo node)
        {
            // Lookup ignores case, so "Node1" replaces "node1". An unknown name throws
            // InvalidOperationException.
            if (!_nodesInfo.ContainsKey(node.Name))
                throw new InvalidOperationException("Node " + node.Name + " wasn't found");

            _nodesInfo[node.Name] = node;
        }

        public void UpdateNodePortFromDB(string nodeName)
        {
            BaseConfiguration baseConfiguration;
            try
            {
                baseConfiguration = Config.GetWithoutCache<BaseConfiguration>(_sessionManager);
            }
            finally
            {
                // The session is released even when the read throws; the exception then propagates
                // and no update happens.
                _sessionManager.Release();
            }

            DefaultNodeInfo dni = new DefaultNodeInfo
            {
                Name = Platform.DefaultNodeName,
                Port = baseConfiguration.BriefingPort,
            };

            Update(dni);
        }

        private static ISessionManager CreateSessionManager(IModule module)
            => new SessionManagerWithUnbindableSession(
                new Data.LocalCalvanexConfigurationFactory().CreateConfiguration(
                    module.Database.CreateConfigurationCreateContext(),
                    new PostgreSqlConnectionStringProviderFactory("Calvanex").CreateProvider("(default)")
                ).BuildConfiguration().BuildSessionFactory());
    }
}
