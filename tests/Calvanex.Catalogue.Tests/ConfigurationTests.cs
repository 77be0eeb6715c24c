/*
 * Checks how Config writes settings to, and reads them from, the learning-center module's
 * database. Every test instance makes a fresh node, so the module gets its own schema, named from
 * the module context and the node name. SchemaExport creates the module's tables in that schema,
 * and the module database's session manager is what Config works through. Execute and StoredValue
 * read rows over a separate Npgsql connection, so they see what was written, not what Config
 * caches. Dispose releases the session and then drops the whole schema.
 */
using System;
using System.IO;
using Calvanex.Configuration;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Npgsql;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// The settings (Config) in the learning-center module's database: the module made by the
    /// factory that Calvanex.dll names, with Calvanex.dll as its assembly, on a node (and so a schema)
    /// of the test's own; its tables exported from the module's mappings as the update policy does.
    /// </summary>
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own node name and
        /// therefore its own schema.
        /// </summary>
        private readonly NodeData _node = new NodeData(Guid.NewGuid(), "cfg" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
        private readonly IModule _module;
        private readonly ISessionManager _sessionManager;
        private readonly string _schema;

        public ConfigurationTests()
        {
            Database.Ensure();
            // The modules folder is created under the temporary root that Database's static
            // constructor set, before the module is created.
            Directory.CreateDirectory(Path.Combine(PlatformPaths.Default.Root, "modules"));
            _module = new LearningCenterModuleFactory().CreateModule(_node, typeof(LearningCenterModuleFactory).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            _schema = _module.Context.Name + "." + _node.Name;
            // Create(false, true) runs the DDL against the database without echoing the script to
            // standard output.
            new SchemaExport(_module.Database.GetConfiguration()).Create(false, true);
            _sessionManager = ((ISessionManagerProvider)_module.Database).GetSessionManager();
        }

        public void Dispose()
        {
            _sessionManager.Release();
            // The schema name contains a dot, so it has to be quoted as one identifier. CASCADE
            // also removes the tables inside it.
            Execute("DROP SCHEMA IF EXISTS \"" + _schema + "\" CASCADE");
        }

        private object Execute(string sql, string key = null)
        {
            using (var connection = new NpgsqlConnection(Database.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // The key is sent as the @key parameter, so a key containing slashes or quotes
                    // reaches SQL unchanged.
                    if (key != null) command.Parameters.AddWithValue("key", key);
                    return command.ExecuteScalar();
                }
            }
        }

        private object StoredValue(string key)
        {
            return Execute("SELECT value FROM \"" + _schema + "\".setting WHERE id = @key", key);
        }

        [Fact]
        public void Base_settings_are_stored_by_key_and_read_back()
        {
            var installed = new DateTime(2026, 3, 4, 5, 6, 7);
            Config.Set(new BaseConfiguration { BriefingPort = 9123, ActivationKey = "KEY-1", InstallationTime = installed, JobStatus = true }, _sessionManager);
            // The session is released before the stored rows are read over a different connection.
            _sessionManager.Release();

            Assert.Equal("9123", StoredValue("briefing/briefing-port"));
            // The installation time is stored as day.month.year followed by the time, so 4 March
            // 2026 reads 04.03.2026.
            Assert.Equal("04.03.2026 05:06:07", StoredValue("briefing/installation-time"));
            var read = Config.Get<BaseConfiguration>(_sessionManager);
            Assert.Equal(9123, read.BriefingPort);
            Assert.Equal("KEY-1", read.ActivationKey);
            Assert.Equal(installed, read.InstallationTime);
            Assert.True(read.JobStatus);
            Assert.Null(read.JobMessage);

            // A second Set replaces the row of each key and drops the cached settings.
            Config.Set(new BaseConfiguration { BriefingPort = 9124 }, _sessionManager);
            Assert.Equal(9124, Config.Get<BaseConfiguration>(_sessionManager).BriefingPort);
            // Eleven rows, one per key of BaseConfiguration. The second Set replaced rows instead
            // of adding to them.
            Assert.Equal(11L, Execute("SELECT count(*) FROM \"" + _schema + "\".setting"));
        }

        [Fact]
        public void A_type_that_is_no_settings_container_is_refused_and_a_value_that_does_not_parse_reads_as_the_default()
        {
            // NodeData is not a settings container. Get throws with this exact message, Set throws
            // too, and the count below shows nothing was written.
            Assert.Equal("Not SettingsContainer", Assert.Throws<InvalidOperationException>(() => Config.Get<NodeData>(_sessionManager)).Message);
            Assert.Throws<InvalidOperationException>(() => Config.Set(_node, _sessionManager));
            Assert.Equal(0L, Execute("SELECT count(*) FROM \"" + _schema + "\".setting"));

            Config.Set(new BaseConfiguration { BriefingPort = 9125, LastUpdate = new DateTime(2026, 1, 2) }, _sessionManager);
            // An ISO-formatted date does not parse as the stored format. GetWithoutCache reads the
            // database and returns default(DateTime) for that key, while the other keys still read
            // normally.
            Execute("UPDATE \"" + _schema + "\".setting SET value = '2026-01-02T00:00:00' WHERE id = @key", "briefing/last-update");
            _sessionManager.Release();

            var read = Config.GetWithoutCache<BaseConfiguration>(_sessionManager);
            Assert.Equal(default(DateTime), read.LastUpdate);
            Assert.Equal(9125, read.BriefingPort);
        }
    }
}
