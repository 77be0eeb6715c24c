/*
 * Applies the proxy settings stored in the PostgreSQL configuration table to the nginx server.
 * ApplyConfig reads the settings into a single node, and the builder writes the config file from
 * them. ApplyProxyServerConfig then reads the settings again and decides whether to reload, start
 * or stop the server. The file is rewritten before any of these actions, so a reload or start
 * always uses freshly written settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Core;
using Calvanex.ProxyServer.Contracts;
using JALNOTIX.Core.Data;

namespace Calvanex.ProxyServer.Nginx
{
    public class ProxyServerManager : IProxyServerManager
    {
        private readonly IProxyServerConfigBuilder _configFileBuilder;

        public IProxyServer ProxyServer { get; }

        public ProxyServerManager(IProxyServer proxyServer, IProxyServerConfigBuilder configFileBuilder)
        {
            if (proxyServer == null) throw new ArgumentNullException(nameof(proxyServer));
            if (configFileBuilder == null) throw new ArgumentNullException(nameof(configFileBuilder));

            ProxyServer = proxyServer;
            _configFileBuilder = configFileBuilder;
        }

        public void ApplyProxyServerConfig()
        {
            ApplyConfig();

            // Queries the settings a second time, separately from the read in ApplyConfig. If
            // nothing in the store turns the proxy on, the flag defaults to false.
            if (GetConfig().EnableUseProxy)
            {
                if (ProxyServer.IsRunninig)
                {
                    ProxyServer.Reload();
                }
                else
                {
                    ProxyServer.Start();
                }
            }
            else
            {
                // When the proxy is disabled, the config is still written, but a running server is
                // stopped gently (quit) and a server that is not running is left alone.
                if (ProxyServer.IsRunninig)
                {
                    ProxyServer.Stop();
                }
            }
        }

        public void ApplyConfig()
        {
            var psConfig = FormConfig();
            _configFileBuilder.BuildConfigFile(psConfig);
        }

        /// <summary>
        /// The config always holds exactly one node, built from the stored settings.
        /// </summary>
        private ProxyServerConfig FormConfig()
        {
            var nodeConfigs = new List<ProxyServerNodeConfig>();
            nodeConfigs.Add(GetConfig());

            return new ProxyServerConfig()
            {
                Nodes = nodeConfigs
            };
        }

        private ProxyServerNodeConfig GetConfig()
        {
            // The connection is opened for this read only and disposed when the method returns.
            using (var connection = CreateConnection())
            {
                connection.Open();

                var openForReadRepo = new DisconnectedCalvanexConfigurationSettingRepository(new NativeDbConnectionBasedOnDbConection(connection));
                var proxySettingsIds = new[]{
                    "briefing/proxy-server-use",
                    "briefing/proxy-server-host",
                    "briefing/proxy-server-port",
                    "briefing/briefing-port",
                    "briefing/use-ssl"
                };

                var configurationSettings = openForReadRepo.GetAll(new CalvanexConfigurationSettingFilter { Ids = proxySettingsIds });

                return new ProxyServerNodeConfig()
                {
                    EnableUseProxy = Boolean.Parse(configurationSettings.FirstOrDefault(e => e.Id == proxySettingsIds[0])?.Value ?? "false"),
                    ProxyHostname = configurationSettings.FirstOrDefault(e => e.Id == proxySettingsIds[1])?.Value,
                    ProxyPort = Int32.Parse(configurationSettings.FirstOrDefault(e => e.Id == proxySettingsIds[2])?.Value ?? "0"),
                    Hostname = "http://" + CalvanexPaths.ServerHost + ":" + configurationSettings.FirstOrDefault(e => e.Id == proxySettingsIds[3])?.Value,
                    UseSsl = Boolean.Parse(configurationSettings.FirstOrDefault(e => e.Id == proxySettingsIds[4])?.Value ?? "false")
                };
            }
        }

        /// <summary>
        /// The connection string comes from the "(default)" provider of the "Calvanex"
        /// connection-string factory. The returned connection is not opened here, and the caller
        /// owns it.
        /// </summary>
        private static IDbConnection CreateConnection()
        {
            var connectionString = new PostgreSqlConnectionStringProviderFactory("Calvanex")
                .CreateProvider("(default)");

            return new NpgsqlConnection(connectionString.ConnectionString);
        }
    }
}
