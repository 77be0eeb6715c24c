/*
 * Carries an installation from 5.5.1 to 5.5.3. The catalogue phase rewrites security and system
 * event rows, changes separators in material file names to the host's, and deletes SQLite native
 * libraries and an old log4net GAC folder. The exam phase fills missing prepareresult.materialid
 * values from catalogue materials by comparing course codes up to the first dot, and adds
 * Report24. The configuration phase adds nginx proxy timeouts and POST rate limiting for
 * authentication, and sets cleanup defaults in the Calvanex.Stat microservice's appsettings.json.
 */
using System;
using System.Data;
using System.IO;
using Npgsql;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.I18N.Domain;
using Calvanex.UpdatePolicies.From_5_5_1_To_5_5_3.Packages;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace Calvanex.UpdatePolicies.From_5_5_1_To_5_5_3
{
    [Policy("5.5.1", "5.5.3", 27, CatalogueSchemaVersion = 40, ExamSchemaVersion = 59)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }
        protected override void ModifyCatalogueData() 
        {
            UpdateSecurityEvent();
            UpdateSystemEvent();
            UpdatePathToFileNameMaterials();
            DeleteSqliteLibs();
            DeleteLog4NetLib();
        }
        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            UpdatePrepareResultMaterialId(sessionManager);
            TryAddReports(sessionManager);
        }
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            ModifyNginxConfig();
            ChangeCalvanexStatConfig();
        }
        void ChangeCalvanexStatConfig()
        {
            // If the stat service has no appsettings.json, or the file is blank, the config is
            // left untouched.
            string appSettingsPath = Path.Combine(PlatformPaths.Default.Root, "microservices/Calvanex.Stat/appsettings.json");

            if (!System.IO.File.Exists(appSettingsPath))
            {
                return;
            }

            string appSettingsText = System.IO.File.ReadAllText(appSettingsPath);

            if (string.IsNullOrWhiteSpace(appSettingsText))
            {
                return;
            }

            CalvanexStatConfig5_5_1_to_5_5_3 config = JsonSerializer.DeserializeFromString<CalvanexStatConfig5_5_1_to_5_5_3>(appSettingsText);

            // All three removal settings being 0 is what a file without these keys deserializes
            // to. In that case aggregation and removal are turned on with defaults: a batch of
            // 100, a 100 ms delay, and a 60 minute period. If any of the three is nonzero, the
            // user's values are kept.
            if (config.RemoveAggregatedRecordsBatchSize == 0 &&
                config.RemoveAggregatedRecordsDelayInMilliseconds == 0 &&
                config.RemoveAggregatedRecordsDelayInMinutes == 0)
            {
                config.AllowAggregation = true;
                config.AllowRemoveAggregatedRecords = true;
                config.RemoveAggregatedRecordsBatchSize = 100;
                config.RemoveAggregatedRecordsDelayInMilliseconds = 100;
                config.RemoveAggregatedRecordsDelayInMinutes = 60;
            }

            // The retention is set to 3 days whether or not the defaults above were applied.
            config.RemoveAggregatedRecordsIfWereMadeMoreThanDays = 3;

            // The config is serialized back to JSON and passed through JsvFormatter.Format before
            // it overwrites the file.
            System.IO.File.WriteAllText(appSettingsPath, JsvFormatter.Format(JsonSerializer.SerializeToString(config)));
        }
        void UpdateSecurityEvent()
        {
            using (IDbConnection con = ConnectionFactory.OpenDbConnection())
            {
                using (var transaction = con.OpenTransaction())
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        // Renames ChangePermissionsSystemUser events and wraps the old text in
                        // nested JSON. For example, content admin becomes
                        // {"Login":"{\"Login\":\"admin\"}"}.
                        cmd.CommandText = @"
UPDATE 
  securityevents 
SET 
  eventtype = 'ChangeSystemUserData', 
  eventcontent = '{""Login"":""{\""Login\"":\""' || eventcontent || '\""}""}'
WHERE 
  eventtype = 'ChangePermissionsSystemUser'";
                        cmd.ExecuteNonQuery();

                        // This runs after the rename, so renamed rows get ChangeSystemUserData's
                        // 350. Every row is recomputed, and types not listed fall to 0.
                        cmd.CommandText = $@"
                            UPDATE securityevents
                            set sortorder = 
                                CASE eventtype
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.ServiceStart}' THEN 100
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.ServiceStop}' THEN 110
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.LoginToSystemManagement}' THEN 200
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.LogoutOfTheSystemManagement}' THEN 210
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.CreateNewSystemUser}' THEN 300
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.CreateNewLdapRole}' THEN 310
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.ChangeSystemUserData}' THEN 350
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.ChangeLDAPRole}' THEN 360
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.SystemUserDeleted}' THEN 400
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.DeleteLdapRole}' THEN 410
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.AuthenticationFailed}' THEN 500
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.AccessDenied}' THEN 510
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.MultipleInvalidInputPassword}' THEN 520
                                    WHEN '{SecurityEventType_5_5_1_To_5_5_3.DeleteEmployeePersonalCard}' THEN 600
                                    ELSE 0
                                END;
                        ";

                        cmd.ExecuteNonQuery();
                    }
                    // The rename and the sort order update commit together or not at all.
                    transaction.Commit();
                }
            }
        }

        void UpdateSystemEvent()
        {
            using (IDbConnection con = ConnectionFactory.OpenDbConnection())
            {
                using (var transaction = con.OpenTransaction())
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        // Sets sortorder on every systemevents row by type, in the same way as for
                        // security events; types not listed get 0.
                        cmd.CommandText = $@"
                            UPDATE systemevents
                            set sortorder = 
                                CASE type
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.SystemInstall}' THEN 100
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.SystemUpdate}' THEN 110
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.CreateEmployee}' THEN 200
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.DeleteEmployee}' THEN 250
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.MassDeleteEmployees}' THEN 260
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.CreateCourse}' THEN 300
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.DownloadCourses}' THEN 310
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.DeleteCourse}' THEN 320
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.MassDeleteCourses}' THEN 330
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.ProtocolChange}' THEN 400
                                    WHEN '{SystemEventType_5_5_1_To_5_5_3.ArchiveChange}' THEN 500
                                    ELSE 0
                                END;
                        ";
                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        void UpdatePrepareResultMaterialId(ISessionManager sessionManager)
        {
            // The first pass takes materialuniqueid from a material that is turned on on some
            // node. Codes are compared up to the first dot, so coursecode ABC.2 matches code
            // ABC.7, and a code with no dot is compared whole.
            Sql.ExecuteNonQuery(@"
                UPDATE prepareresult pr
                SET ""materialid"" = amon.""materialuniqueid""::uuid
                FROM ""CalvanexCatalogue"".materials m
                INNER JOIN ""CalvanexCatalogue"".activematerialsonnodes amon ON
                    amon.""concretematerialid"" = m.""id""
                    AND amon.""isturnedon"" = TRUE
                WHERE 
                    SUBSTRING(pr.""coursecode"" FROM '^[^\.]+') = 
                    SUBSTRING(m.""code"" FROM '^[^\.]+')
                    AND pr.""materialid"" IS NULL
                    AND pr.""coursecode"" IS NOT NULL
                    AND m.""code"" IS NOT NULL;
            ", sessionManager);

            // The second pass uses materials.materialid. Because of the materialid IS NULL filter,
            // it only fills rows the first pass left empty.
            Sql.ExecuteNonQuery(@"
                UPDATE prepareresult pr
                SET materialid = m.materialid::uuid
                FROM ""CalvanexCatalogue"".materials m
                WHERE 
                    SUBSTRING(pr.coursecode FROM '^[^\.]+') = 
                    SUBSTRING(m.code FROM '^[^\.]+')
                    AND pr.materialid IS NULL
                    AND pr.coursecode IS NOT NULL
                    AND m.code IS NOT NULL;
            ", sessionManager);
        }

        void ModifyNginxConfig()
        {
            // This block must be added before the three auth blocks below, because they use it as
            // their anchor.
            AddBlockAfterBlockDeleteOld(new string[]{
                "\tlocation /Admin/ScormCourses/AddInMediaStore {",
                "\t\tproxy_pass {node_hostname};",
                "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "\t\tproxy_read_timeout 600s;",
                "\t\tproxy_send_timeout 600s;",
                "\t}"
            },
                "location /Admin/LocalClusterManagement/Add {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            // The map gives a non-empty key only to POST requests, and nginx does not count
            // requests whose key is empty. As a result, only POSTs fall under auth_post_limit's
            // rate of 1 request per second, in a 10m zone.
            AddLinesAfterLine(new string[]{
                "",
                "\tmap $request_method $limit_key { POST    $binary_remote_addr; default \"\"; }",
                "",
                "\tlimit_req_zone $limit_key zone=auth_post_limit:10m rate=1r/s;"
            },
            "limit_req_zone $binary_remote_addr zone=limit_upload:10m rate=1r/s;",
            CalvanexPaths.Default.NginxConfTemplate);

            // Each auth location allows bursts of 5 with nodelay. The same
            // {sharp_comment_for_auth_limit} placeholder starts every line of the block.
            AddBlockAfterBlockDeleteOld(new string[]{
                "\t{sharp_comment_for_auth_limit}location /Auth/Admin {",
                "\t\t{sharp_comment_for_auth_limit}proxy_pass {node_hostname};",
                "\t\t{sharp_comment_for_auth_limit}limit_req zone=auth_post_limit  burst=5 nodelay;",
                "\t{sharp_comment_for_auth_limit}}"
            },
                "location /Admin/ScormCourses/AddInMediaStore {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            AddBlockAfterBlockDeleteOld(new string[]{
                "\t{sharp_comment_for_auth_limit}location /Auth {",
                "\t\t{sharp_comment_for_auth_limit}proxy_pass {node_hostname};",
                "\t\t{sharp_comment_for_auth_limit}limit_req zone=auth_post_limit  burst=5 nodelay;",
                "\t{sharp_comment_for_auth_limit}}"
            },
                "location /Admin/ScormCourses/AddInMediaStore {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            AddBlockAfterBlockDeleteOld(new string[]{
                "\t{sharp_comment_for_auth_limit}location /Auth/Rest {",
                "\t\t{sharp_comment_for_auth_limit}proxy_pass {node_hostname};",
                "\t\t{sharp_comment_for_auth_limit}limit_req zone=auth_post_limit  burst=5 nodelay;",
                "\t{sharp_comment_for_auth_limit}}"
            },
                "location /Admin/ScormCourses/AddInMediaStore {",
                CalvanexPaths.Default.NginxNodeConfTemplate);
        }

        void UpdatePathToFileNameMaterials()
        {
            char windowsDirectorySeparatorChar = '\\';
            char unixDirectorySeparatorChar = '/';
            using (IDbConnection con = ConnectionFactory.OpenDbConnection())
            {
                using (var transaction = con.OpenTransaction())
                {
                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        if (!Platform.IsWindows)
                        {
                            // On non-Windows hosts, backslashes become '/'. The regex pattern is
                            // an escaped backslash, so only names with a literal backslash are
                            // updated; for example, dir\file.zip becomes dir/file.zip. On Windows,
                            // forward slashes are turned into backslashes instead.
                            cmd.CommandText = $@"UPDATE ""CalvanexCatalogue"".materials SET filename = REPLACE(filename, '{windowsDirectorySeparatorChar}', '{Path.DirectorySeparatorChar}') WHERE filename ~ '\{windowsDirectorySeparatorChar}'";
                        }
                        else
                        {
                            cmd.CommandText = $@"UPDATE ""CalvanexCatalogue"".materials SET filename = REPLACE(filename, '{unixDirectorySeparatorChar}', '{Path.DirectorySeparatorChar}') WHERE filename ~ '{unixDirectorySeparatorChar}'";
                        }

                        cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }

        void DeleteSqliteLibs()
        {
            // File.Delete does not throw when the file is already missing, so these deletions can
            // run again.
            System.IO.File.Delete(Path.Combine(PlatformPaths.Default.Root, "sqlite3.dll"));
            System.IO.File.Delete(Path.Combine(PlatformPaths.Default.Root, "libsqlite3.so.0"));
            System.IO.File.Delete(Path.Combine(PlatformPaths.Default.Root, "libsqlite3.so"));
        }

        void TryAddReports(ISessionManager sessionManager)
        {
            var reportSql = new System.Text.StringBuilder();
            reportSql.Append(GetInsertReportSql(ReportNames.Report24, "Report24.xml") ?? "");

            Sql.ExecuteNonQuery(reportSql.ToString(), sessionManager);
        }

        /// <summary>
        /// Same guarded insert as in the 5.4.9→5.5.0 policy: a new GUID, doubled single quotes, and
        /// no insert if a report with this name exists.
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

        void DeleteLog4NetLib()
        {
            // Directory.Delete without recursion succeeds only if the folder is empty, which is
            // why log4net.dll is deleted first; any other file left in the folder makes it throw.
            string pathToLog4NetLib = Path.Combine(PlatformPaths.Default.GAC, "log4net", "1.2.11.0__669e0ddf0bb1aa2a");
            if (Directory.Exists(pathToLog4NetLib))
            {
                File.Delete(Path.Combine(pathToLog4NetLib, "log4net.dll"));
                Directory.Delete(pathToLog4NetLib);
            }
        }
    }
}
