/*
 * Carries installed data and configuration from 5.4.9 to 5.5.0. ModifyExamData adds the Report23
 * row to the exam reports table through the session manager. ModifyConfigApplicationSettings edits
 * logging settings in postgresql.conf when no external database is configured, and then always
 * rewrites the nginx node template and the module's web.config. ModifyServicesStores first checks
 * that the olimpstat schema exists and then creates two partial indexes there, each in its own
 * transaction on a connection with longer timeouts.
 */
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data;
using JALNOTIX.Core;
using Calvanex.Core;
using System;
using ServiceStack.OrmLite;
using Calvanex.Core.Update;
using System.Xml.Linq;
using System.Text;
using System.Collections.Generic;
using Npgsql;
using System.IO;
using System.Data.Common;
using System.Data;
using System.Diagnostics;
using Calvanex.I18N.Domain;

namespace Calvanex.UpdatePolicies.From_5_4_9_To_5_5_0
{
    [Policy("5.4.9", "5.5.0", 25, CatalogueSchemaVersion = 38, ExamSchemaVersion = 57)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            TryAddReports(sessionManager);
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            // Only the bundled server's postgresql.conf under PlatformPaths.Default.Data is
            // edited, so this step is skipped when UseExternalDb is set.
            if (!JALNOTIX.Core.Properties.Settings.Default.UseExternalDb)
            {
                ModifyPostgresConfig();
            }
            ModifyNginxConfig();
            ModifyWebConfig(module);
        }

        private static void ModifyPostgresConfig()
        {
            // The values keep their single quotes because they are written into postgresql.conf
            // exactly as given, and string settings there are quoted.
            var paramsToModify = new Dictionary<string, string>
            {
                { "log_directory", "'../../logs/postgres'" },
                { "log_filename", "'Postgre_%Y%m%d.log'" },
                { "log_truncate_on_rotation", "'off'" },
                { "log_rotation_age", "'1d'" },
                { "logging_collector", "'on'" }
            };

            var path = PlatformPaths.Default.Data + "/postgres/postgresql.conf";
            var lines = File.ReadAllLines(path);

            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i].TrimStart();
                foreach (var keyValuePair in paramsToModify)
                {
                    // Only commented-out lines of the exact form "#key = ..." match, ignoring case
                    // and leading whitespace. Active lines, lines spaced like "#key=...", and
                    // missing keys are left alone, and nothing is appended. For example, "
                    // #logging_collector = off" becomes "logging_collector = 'on'", which also
                    // drops any trailing comment on that line.
                    if (line.StartsWith("#" + keyValuePair.Key + " = ", System.StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = keyValuePair.Key + " = " + keyValuePair.Value;
                    }
                }
            }

            // The whole file is written back even if no line matched.
            File.WriteAllLines(path, lines);
        }

        public override void ModifyServicesStores(IModule module)
        {
            // The indexes target tables in olimpstat, so they are created only after the query
            // confirms that the schema exists.
            if (CanModifyCalvanexStatStore())
            {
                // The two partial indexes on Id split rows by IsAggregated. IF NOT EXISTS lets the
                // step run again without error.
                ChangeCalvanexStatStore("CREATE INDEX IF NOT EXISTS ix_useractivity_is_not_aggregated_id ON olimpstat.\"UserActivityTrackRecords\" (\"Id\") WHERE \"IsAggregated\" = False;");
                ChangeCalvanexStatStore("CREATE INDEX IF NOT EXISTS ix_useractivity_is_aggregated_id ON olimpstat.\"UserActivityTrackRecords\" (\"Id\") WHERE \"IsAggregated\" = True;");
            }
        }

        private bool CanModifyCalvanexStatStore()
        {
            using (NpgsqlConnection connection = PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"
select 1
from information_schema.schemata
where schema_name = 'olimpstat' and schema_name NOT IN ('pg_catalog', 'information_schema');";
                    // With no matching schema the query returns no row, ExecuteScalar gives null,
                    // and Convert.ToInt32(null) is 0, so the method returns false.
                    if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        private void ChangeCalvanexStatStore(string sql)
        {
            // Building an index on a large table can take a long time, so both the command and
            // connection timeouts are raised to 1024 seconds on this dedicated connection.
            using (var conn = new NpgsqlConnection(PostgreSQLConnectionService.GetModifiedConnectionString() + ";CommandTimeout=1024;Timeout=1024;"))
            {
                conn.Open();
                using (NpgsqlTransaction transaction = conn.BeginTransaction())
                {
                    ExecuteCommand(conn, sql);
                    transaction.Commit();
                }
            }
        }

        private void ExecuteCommand(IDbConnection conn, string sql)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                command.CommandText = sql;

                var sw = Stopwatch.StartNew();
                Log.Info($"Execute command [{sql}]...");
                sw.Start();
                command.ExecuteNonQuery();
                sw.Stop();
                Log.Info($"Command has been executed [{sw.ElapsedMilliseconds}ms] [{sw.Elapsed}].");
            }
        }

        void ModifyNginxConfig()
        {
            // The old scorms media location is removed before the new one is added. In the new
            // pattern, $1 is the numeric id, $2 the full path after the first folder, and $4 the
            // bare file name. try_files therefore tries /id/full/path, then /id/file, and only
            // then @fallback.
            DeleteBlock(
                "location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin))$ {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            // The block is anchored on the "location / {" block. {node_hostname} and {logs_folder}
            // stay in the template text as placeholders.
            AddBlockAfterBlockDeleteOld(new string[]{
                "\tlocation ~* /!/scorms.ecp/(\\d+)/*.*?/((.*/)?(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin)))$ {",
                "\t\troot video;",
                "\t\tproxy_pass {node_hostname};",
                "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "\t\ttry_files /$1/$2 /$1/$4 @fallback;",
                "\t\terror_log  \"{logs_folder}/error.log\"  error;",
                "\t\tflv;",
                "\t\tmp4;",
                "\t\tmp4_buffer_size       64k;",
                "\t\tmp4_max_buffer_size   128k;",
                "\t}"
            },
                "location / {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            // Adds a UserActivity/Track proxy location with a 16k client body buffer, anchored on
            // the api-exam location.
            AddBlockAfterBlockDeleteOld(new string[]{
                "\tlocation /Admin/UserActivity/Track {",
                "\t\tproxy_pass {node_hostname};",
                "\t\tclient_body_buffer_size 16k;",
                "\t\tproxy_set_header Host $host;",
                "\t\tproxy_set_header X-Real-IP $remote_addr;",
                "\t\tproxy_set_header X-Forwarded-For $proxy_add_x_forwarded_for;",
                "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "\t}"
            },
            "location ~* /api-exam/([\\w\\W]+) {",
            CalvanexPaths.Default.NginxNodeConfTemplate);
        }

        static void ModifyWebConfig(IModule module)
        {
            if (PlatformPaths.OfExecutingModule() == null)
                throw new InvalidOperationException("Can't modify config files - current module path isn't available (PlatformPaths.OfExecutingModule() is null).");

            // The guard checks PlatformPaths.OfExecutingModule(), but the file that is edited is
            // web.config in module.Context.Location.
            var configPath = Path.Combine(module.Context.Location, "web.config");

            var doc = XDocument.Load(configPath);

            // This expects configuration/system.web/httpRuntime to be present in web.config.
            var httpRuntimeElement = doc.Element("configuration").Element("system.web").Element("httpRuntime");
            // An existing value of 4096 or more returns early and the file is not saved. A smaller
            // value is removed and replaced, so 2048 becomes 4096 and 8192 stays. A missing
            // attribute is added as 4096.
            if (httpRuntimeElement.Attribute("maxQueryStringLength") != null)
            {
                if ((int)httpRuntimeElement.Attribute("maxQueryStringLength") >= 4096)
                    return;
                httpRuntimeElement.Attribute("maxQueryStringLength").Remove();
            }

            var maxQueryStringLengthAttribute = new XAttribute("maxQueryStringLength", "4096");
            httpRuntimeElement.Add(maxQueryStringLengthAttribute);

            doc.Save(configPath);
        }

        static void TryAddReports(ISessionManager sessionManager)
        {
            var reportSql = new StringBuilder();
            reportSql.Append(GetInsertReportSql(ReportNames.Report23, "Report23.xml") ?? "");

            Sql.ExecuteNonQuery(reportSql.ToString(), sessionManager);
        }

        /// <summary>
        /// Builds one INSERT ... SELECT that runs only when no report with this name exists, which
        /// keeps reruns from creating duplicates. Each call generates a fresh GUID, sets reporttype
        /// to 1 and isusertemplate to 'true', and doubles single quotes so that a'b is written as
        /// 'a''b'.
        /// </summary>
        static string GetInsertReportSql(string name, string templatePath)
        {
            var escapedName = name?.Replace("'", "''");
            var escapedTemplatePath = templatePath?.Replace("'", "''");
            return string.Format(@"INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)
                SELECT '{0}', '{1}', {2}, '{3}', '{4}' WHERE NOT EXISTS(SELECT 1 FROM reports WHERE name = '{5}');",
                Guid.NewGuid(),
                escapedName,
                1, escapedTemplatePath, "true", escapedName);
        }
    }
}
