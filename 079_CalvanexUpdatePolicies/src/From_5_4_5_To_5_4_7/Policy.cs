/*
 * Moves an installation from 5.4.5 to 5.4.7 by overriding four PolicyBase stages. The store stage
 * runs SQL scripts for the auth store and, when the olimpsub schema exists, for the sub store, all
 * inside one serializable Npgsql transaction; it then renumbers queued course-update items through
 * a small repository. The config stage rewrites the Calvanex.Auth JSON, adds the Calvanex.Stat
 * entries and edits the nginx templates. The data stages copy a consent text from the invoker
 * config into settings, rename the default study flow, add two reports, and copy one SMTP value
 * inside each stored settings blob.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using log4net;
using Npgsql;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using Calvanex.Core;
using Calvanex.UpdatePolicies._5_4_5_to_5_4_7;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.UpdatePolicies.From_5_4_5_To_5_4_7
{
    /// <summary>
    /// Row shape for olimpsub.CoursesUpdateQueueItems, holding only the two columns the renumbering
    /// reads and writes.
    /// </summary>
    public class CoursesUpdateQueueItems_5_4_5_To_5_4_7 
    {
       public Guid Id { get; set; }

       public long Seq { get; set; }
    }

    /// <summary>
    /// Reads and writes the queue table through raw SQL on an INativeDbConnection, so it works on
    /// the connection that ModifyServicesStores opened.
    /// </summary>
    public class DisconnectedCoursesUpdateQueueItemsRepository_5_4_5_To_5_4_7
    {
        private readonly INativeDbConnection _nativeDbConnection;
        
        public DisconnectedCoursesUpdateQueueItemsRepository_5_4_5_To_5_4_7(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        /// <summary>
        /// Returns every queued item ordered by Timestamp, oldest first, and that is the order the
        /// renumbering follows. Id is cast to text in the query and read back into the Guid
        /// property.
        /// </summary>
        public ICollection<CoursesUpdateQueueItems_5_4_5_To_5_4_7> GetAll()
        {
            return _nativeDbConnection
                .GetList<CoursesUpdateQueueItems_5_4_5_To_5_4_7>("SELECT \"Id\"::text, \"Seq\" FROM olimpsub.\"CoursesUpdateQueueItems\" ORDER BY \"Timestamp\";");
        }
        
        /// <summary>
        /// Writes only Seq, for the single row whose Id matches, so N items take N statements.
        /// </summary>
        public void Update(CoursesUpdateQueueItems_5_4_5_To_5_4_7 entity)
        {
            _nativeDbConnection.ExecuteUpdate($"UPDATE olimpsub.\"CoursesUpdateQueueItems\" SET \"Seq\" = {entity.Seq} WHERE \"Id\" = '{entity.Id}';");
        }
        
        /// <summary>
        /// Lists every schema name and tests for an exact, case-sensitive match. An empty list
        /// gives false, so the check is for lower-case olimpsub.
        /// </summary>
        public bool isSchemaExist(string schemaName)
        {
            var sql = "SELECT schema_name FROM information_schema.schemata";
            List<string> schemaNames = _nativeDbConnection.GetList(sql).ToList();
            return schemaNames.Count > 0 && schemaNames.Contains(schemaName);
        }
    }

    
    /// <summary>
    /// Alias maps this class to the GlobalStorage table for OrmLite. UpdateSmtpSettings identifies
    /// a row by its Key together with its NodeId.
    /// </summary>
    [Alias("GlobalStorage")]
    public class GlobalStoragePartition_5_4_5_To_5_4_7
    {
        public string Key { get; set; }

        /// <summary>
        /// Holds JSON text. Under the SMTP key it is a serialized SmtpSettings object.
        /// </summary>
        public string Value { get; set; }

        public Guid NodeId { get; set; }
    }

    /// <summary>
    /// Shape of Calvanex.Auth appsettings.json. The file is rewritten from this object, so a JSON
    /// key with no property here is not written back.
    /// </summary>
    public class CalvanexAuthConfig
    {
        public Logging Logging { get; set; }
        public string AllowedHosts { get; set; }
        public string URLS { get; set; }
        public int WatchLdapConnectionLiveIntervalInMilliseconds { get; set; }
        public int MaxLdapConnectionLiveIntervalInMilliseconds { get; set; }
        public int RetryLdapOperationCount { get; set; }
        public string LdapAttributesObjectClassAttrName { get; set; }
        public string LdapAttributesMemberOfAttrName { get; set; }
        public string LdapAttributesDNAttrName { get; set; }
        public string LdapAttributesPrimaryGroupIDAttrName { get; set; }
        public string LdapAttributesObjectSidAttrName { get; set; }
        /// <summary>
        /// ModifyCalvanexAuthConfig overwrites these four FreeIPA values on every run, whatever the
        /// file held.
        /// </summary>
        public string FreeIPAAttributesDNAttrName { get; set; }
        public string FreeIPAAttributesPrimaryGroupIDAttrName { get; set; }
        public string FreeIPAAttributesObjectSidAttrName { get; set; }
        public string FreeIPAAuthObjectGuid { get; set; }
        public string LdapAttributesMemberAttrName { get; set; }
        public int LdapPageSize { get; set; }
        public string LdapNestedGroupMembershipModifier { get; set; }
        public int RemoveSearchResultsAfterHours { get; set; }
        public int RemoveSearchResultsTake { get; set; }
        public int RemoveSearchResultsChunkSize { get; set; }
        public int RemoveSearchResultsDelayMilliseconds { get; set; }
        public int MaxUsersCountByIdFilter { get; set; }
        public ConnectionStrings ConnectionStrings { get; set; }
        public string ProctorEduTemplate { get; set; }
        public string ProctorEduJwtSecret { get; set; }
        public int ProctorEduJwtExpirationInMinutes { get; set; }
        public int ProctorEduJwtNotBeforeAndIssuedAtMinutesAgo { get; set; }
    }

    /// <summary>
    /// Holds only DefaultConnection, so a CalvanexConnection key, as in the 5.3.9 shape, is not
    /// written back by ModifyCalvanexAuthConfig.
    /// </summary>
    public class ConnectionStrings
    {
        public string DefaultConnection { get; set; }
    }

    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }

    public class LogLevel
    {
        public string Default { get; set; }
    }

    /// <summary>
    /// Step from 5.4.5 to 5.4.7, targeting catalogue schema 36 and exam schema 55.
    /// </summary>
    [Core.Update.Policy("5.4.5", "5.4.7", 23, CatalogueSchemaVersion = 36, ExamSchemaVersion = 55)]
    public class Policy : Core.Update.PolicyBase
    {
        /// <summary>
        /// The section and setting names used to find the consent text in JALNOTIX.Invoker.exe.config.
        /// </summary>
        private readonly string jalnotixCorePropertiesSectionName = "JALNOTIX.Core.Properties.Settings";
        private readonly string processingPersonalDataConsented = "ProcessingPersonalDataConsented";
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        /// <summary>
        /// The auth script runs on every update, but the sub script and the Seq renumbering run
        /// only when olimpsub exists. Commit comes last, so an exception from any step skips it,
        /// and the using disposal ends the transaction without committing.
        /// </summary>
        public override void ModifyServicesStores(IModule module)
        {
            using var connect = PostgreSQLConnectionService.GetNpgsqlConnection();
            connect.Open();
            using var transaction = connect.BeginTransaction(IsolationLevel.Serializable);
            ChangeCalvanexAuthStore(connect);
            // The repository wraps the same open connection, so its queries run where the scripts
            // ran.
            var repo = new DisconnectedCoursesUpdateQueueItemsRepository_5_4_5_To_5_4_7(new NativeDbConnectionBasedOnDbConnection(connect));
            if (repo .isSchemaExist("olimpsub"))
            {
                ChangeCalvanexSubStore(connect);
                var items = repo.GetAll();
                // Sequence numbers start at 0 and follow Timestamp order, so three queued items
                // get 0, 1 and 2. This runs after the CalvanexSub script, on the table as that
                // script leaves it.
                long counter = 0;
                foreach (var item in items)
                {
                    item.Seq = counter;
                    counter++;
                    // Each item is written back as soon as its new Seq is set.
                    repo.Update(item);
                }
            }
            transaction.Commit();
        }

        /// <summary>
        /// The SQL comes from GetMigrationScript under the name CalvanexAuth and runs as one
        /// command. Its affected-row count is discarded.
        /// </summary>
        private void ChangeCalvanexAuthStore(IDbConnection conn)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = GetMigrationScript("CalvanexAuth");
            cmd.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Same as ChangeCalvanexAuthStore but with the CalvanexSub script, and it is reached only
        /// when olimpsub exists.
        /// </summary>
        private void ChangeCalvanexSubStore(IDbConnection conn)
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = GetMigrationScript("CalvanexSub");
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Edits the Calvanex.Auth JSON first, then the Calvanex.Stat connection and supervisor
        /// settings, then three nginx template changes.
        /// </summary>
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            ModifyCalvanexAuthConfig();
            ModifySupervisorConfig(module);

            // Old access_log off lines are removed before the indented copy is added. The anchor
            // here is the bare prefix 'location ' rather than a full block header as in the other
            // calls.
            DeleteLine("access_log off;", CalvanexPaths.Default.NginxNodeConfTemplate);
            AddLinesAfterLine(new[]
            {
                "\t\taccess_log off;",
            }, "location ", CalvanexPaths.Default.NginxNodeConfTemplate);

            // The info-level error_log line is dropped and a warn-level line is added after the
            // notice line. These strings have two spaces before the level, and they are matched
            // exactly as written.
            DeleteLine("error_log  \"{logs_folder}/error.log\"  info;", CalvanexPaths.Default.NginxConfTemplate);
            AddLinesAfterLine(new[]
            {
                "error_log  \"{logs_folder}/error.log\"  warn;",
            }, "error_log  \"{logs_folder}/error.log\"  notice;", CalvanexPaths.Default.NginxConfTemplate);

            // Adds a Download block with 18000s timeouts and a 12288m (12 GB) body limit, anchored
            // on the Update block header. Its lines are indented with four spaces rather than
            // tabs.
            AddBlockAfterBlockDeleteOld(new[]
            {
                "    location /Admin/CreateCourse/Download {",
                "        access_log off;",
                "        proxy_pass {node_hostname};",
                "        proxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "        proxy_read_timeout 18000s;",
                "        proxy_send_timeout 18000s;",
                "        client_max_body_size 12288m;",
                "    }",
            }, "location /Admin/CreateCourse/Update {", CalvanexPaths.Default.NginxNodeConfTemplate);
        }

        /// <summary>
        /// Each of the three writes goes through Sql.ExecuteNonQuery on the given session manager.
        /// A null module path stops the stage before anything is written, and XDocument.Load throws
        /// if the config file is absent.
        /// </summary>
        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var jalnotixPath = PlatformPaths.OfExecutingModule();
            
            if (jalnotixPath == null)
            {
                throw new InvalidOperationException("Can't modify processing personal data configuration - current module path isn't available (PlatformPaths.OfExecutingModule() is null).");
            }
            var pathToJalnotixInvokerConfig = Path.Combine(jalnotixPath.Root, "JALNOTIX.Invoker.exe.config");
            
            var consentTextFromSettings = GetConsentTextFromSettings(pathToJalnotixInvokerConfig);
            UpdateProcessingPersonalDataConfiguration(consentTextFromSettings, sessionManager);
            UpdateDefaultStudyFlowName(sessionManager);
            TryAddReports(sessionManager);
        }

        /// <summary>
        /// The catalogue stage consists of the SMTP settings update alone.
        /// </summary>
        protected override void ModifyCatalogueData()
        {
            UpdateSmtpSettings();
        }

        /// <summary>
        /// Copies Upcoming into EarlyAccessUpcoming in every GlobalStorage row stored under the
        /// SmtpSettings key, inside one OrmLite transaction.
        /// </summary>
        private void UpdateSmtpSettings()
        {
            
            using var conn = ConnectionFactory.OpenDbConnection();
            using var t = conn.OpenTransaction();
            // The Key is an assembly-qualified type name, a '::' separator and the entity type
            // name, matched exactly.
            var smtpSettingsPartitions =  conn.Select<GlobalStoragePartition_5_4_5_To_5_4_7>(e => e.Key == "Calvanex.Domain.Catalogue, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Catalogue.Entities.SmtpSettings");
            // Returning here skips Commit, but nothing has been written yet.
            if (smtpSettingsPartitions == null)
            {
                return;
            }

            foreach (var smtpSettingPartition in smtpSettingsPartitions)
            {
                // Rows with no stored JSON are left untouched.
                if (string.IsNullOrWhiteSpace(smtpSettingPartition.Value))
                {
                    continue;
                }

                // Fields are matched to JSON keys by name, and a row that yields null is skipped.
                var smtpSettings = JsonSerializer.DeserializeFromString<SmtpSettings_5_4_5_To_5_4_7>(smtpSettingPartition.Value);
                
                if (smtpSettings == null)
                {
                    continue;
                }

                // For example, JSON whose Upcoming holds some settings comes out with
                // EarlyAccessUpcoming holding the same settings, and any earlier
                // EarlyAccessUpcoming value is replaced.
                smtpSettings.EarlyAccessUpcoming = smtpSettings.Upcoming;
                var changedValue = JsonSerializer.SerializeToString(smtpSettings);
                // Only the Value column is written, and only on the row matching both this NodeId
                // and the SMTP key, so rows of other keys or nodes are untouched.
                conn.UpdateOnly(new GlobalStoragePartition_5_4_5_To_5_4_7
                {
                    Value = changedValue
                }, storage => storage.Value, storage => storage.NodeId == smtpSettingPartition.NodeId && storage.Key == "Calvanex.Domain.Catalogue, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Catalogue.Entities.SmtpSettings");
            }
            
            // Committed once after all rows. An exception in the middle of the loop skips this,
            // and the using disposal ends the transaction uncommitted.
            t.Commit();

        }

        /// <summary>
        /// Stores a custom consent text as the setting
        /// calvanex/processing/personal-data/consent-text. Empty text, which is what the caller
        /// passes when the config has none, is not stored, and neither is text equal to the
        /// localized default.
        /// </summary>
        private static void UpdateProcessingPersonalDataConfiguration(string consentTextFromSettings, ISessionManager sessionManager)
        {
            if (string.IsNullOrEmpty(consentTextFromSettings))
            {
                return;
            }

            var defaultPersonalDataConsentText = I18N.Domain.Employee.ProcessingPersonalDataConsentedTextDefault;
            
            // The comparison is ordinal and case-sensitive, so text that differs from the default
            // only in case or whitespace is still inserted.
            if (consentTextFromSettings.Equals(defaultPersonalDataConsentText))
            {
                return;
            }

            // Single quotes are doubled for the SQL literal, so user's becomes user''s.
            var escapedConsentText = consentTextFromSettings.Replace("'", "''");
                
            // When a row with this id already exists, the SELECT yields no row. An existing
            // setting is therefore never overwritten, and reruns insert nothing.
            var queryInsertConsentTextIfAbsent = $@"INSERT INTO setting (id, ""type"", value)
                                   SELECT 'calvanex/processing/personal-data/consent-text', 'System.String', '{escapedConsentText}'
                                       WHERE
                                            NOT EXISTS (
                                                SELECT id FROM setting WHERE id = 'calvanex/processing/personal-data/consent-text'
                                            )
                                    LIMIT 1;";
                
            Sql.ExecuteNonQuery(queryInsertConsentTextIfAbsent, sessionManager);
        }
        
        /// <summary>
        /// Finds the first setting element whose name attribute matches, beneath
        /// configuration/applicationSettings and the section element. Its Value is the concatenated
        /// text of everything inside it, such as a nested value element, and no match gives an
        /// empty string.
        /// </summary>
        private string GetConsentTextFromSettings(string filePath)
        {
            var setting = XDocument.Load(filePath)
                .Elements("configuration")
                .Elements("applicationSettings")
                .Elements(jalnotixCorePropertiesSectionName)
                .Descendants("setting")
                .FirstOrDefault(os => (string)os.Attribute("name") == processingPersonalDataConsented);
            
            if (setting == null)
                return string.Empty;
            
            return setting.Value;
        }
        
        /// <summary>
        /// Renames study flows whose trimmed name equals the trimmed old default, doubling quotes
        /// in both names. Once renamed, rows no longer match unless the two names are equal.
        /// </summary>
        private static void UpdateDefaultStudyFlowName(ISessionManager sessionManager)
        {
            var newDefaultName = I18N.Domain.StudyFlow.NewDefaultStudyFlow;
            var defaultName = I18N.Domain.StudyFlow.DefaultStudyFlow;
                
            var query = $"UPDATE studyflows SET name = '{newDefaultName.Trim().Replace("'", "''")}' WHERE TRIM(name) = '{defaultName.Trim().Replace("'", "''")}'";
                
            Sql.ExecuteNonQuery(query, sessionManager);
        }

        /// <summary>
        /// A missing or blank appsettings.json is skipped without error. Otherwise the file is read
        /// into CalvanexAuthConfig, the four FreeIPA attribute names are set, and the object is
        /// serialized, formatted by JsvFormatter.Format and written over the original.
        /// </summary>
        private static void ModifyCalvanexAuthConfig()
        {
            var authConfigPath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Auth/appsettings.json");
            
            if (!File.Exists(authConfigPath))
                return;
            
            var configContent = File.ReadAllText(authConfigPath);
            
            if (string.IsNullOrWhiteSpace(configContent))
                return;
            
            var config = JsonSerializer.DeserializeFromString<CalvanexAuthConfig>(configContent);
            config.FreeIPAAttributesDNAttrName = "objectName";
            config.FreeIPAAttributesPrimaryGroupIDAttrName = "uidNumber";
            config.FreeIPAAttributesObjectSidAttrName = "ipaNTSecurityIdentifier";
            config.FreeIPAAuthObjectGuid = "ipaUniqueID";

            File.WriteAllText(authConfigPath, JsvFormatter.Format(JsonSerializer.SerializeToString(config)));
        }

        private void ModifySupervisorConfig(IModule module)
        {
            // Same connection-string parameters as for Calvanex.Sub, applied to Calvanex.Stat.
            ChangePostgreConnStrParamsInMicroserviceConfig(module, "Calvanex.Stat", "appsettings.json",
                new List<string>
                {
                    "Host=",
                    "Port=",
                    "Username=",
                    "Password=",
                    "Database="
                });

            // The supervisor JSON gets a Stat entry on port 9049 when it has none.
            ChangeSupervisorConfig<SupervisorConfigJsonModels>(c =>
            {
                // Unlike the Sub check in 5.4.0, IsNullOrWhiteSpace also replaces a
                // whitespace-only value. Any other existing entry is kept.
                if (string.IsNullOrWhiteSpace(c.CalvanexStatMicroservice))
                {
                    c.CalvanexStatMicroservice = "microservices/Calvanex.Stat/Calvanex.Stat|9049";
                }
            });
        }

        /// <summary>
        /// Puts both report inserts into one batch and sends it in a single ExecuteNonQuery call.
        /// </summary>
        private void TryAddReports(ISessionManager sessionManager)
        {
            var query = new StringBuilder();
            query.Append(GetInsertReportSql(I18N.Domain.ReportNames.Report21, "Report21.xml") ?? "");
            query.Append(GetInsertReportSql(I18N.Domain.ReportNames.Report22, "Report22.xml") ?? "");

            Sql.ExecuteNonQuery(query.ToString(), sessionManager);
        }

        /// <summary>
        /// Each call makes a fresh Guid, which is used only if the insert happens, and the NOT
        /// EXISTS test on name means reruns add nothing. A null name interpolates as empty, giving
        /// the literal ''. The report type is 1 and isusertemplate is the text 'true'.
        /// </summary>
        private static string GetInsertReportSql(string name, string templatePath)
        {
            var escapedName = name?.Replace("'", "''");
            return $@"INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)
                SELECT '{Guid.NewGuid()}', '{escapedName}', 1, '{templatePath}', '{"true"}' WHERE NOT EXISTS(SELECT 1 FROM reports WHERE name = '{escapedName}');";
        }
    }
}
