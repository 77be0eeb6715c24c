/*
 * An update policy, tagged by the Policy attribute for the 5.0.5 to 5.1.3 step, that changes exam
 * database rows and configuration files on disk. ModifyExamData adds a default study flow when the
 * studyflows table has no rows, and rebuilds the briefing reports of report type 6 when fewer than
 * five exist. ModifyConfigApplicationSettings edits the nginx node and main config templates
 * through base-class helpers, fills two supervisor settings only when they are unset, and then
 * copies the exam microservice's database connection string into the sink microservice's settings
 * file. The class keeps no fields of its own; each step reads what it needs from the session, the
 * files or CalvanexPaths.
 */
using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Services;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System;
using System.IO;
using System.Text;
using Calvanex.I18N.Domain;

namespace Calvanex.UpdatePolicies.From_5_0_5_To_5_1_3
{
    [Policy(from: "5.0.5", to: "5.1.3", priority: 4, CatalogueSchemaVersion = 19, ExamSchemaVersion = 30)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            // The two steps use different tables, and each checks its own row count before
            // writing, so running this again leaves existing data alone once the counts are met.
            TryInsertDefaultStudyFlow(sessionManager);
            TryAddBrefingReports(sessionManager);
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            // Изменить /etc/nginx/conf/node_hostname.conf.template и /etc/nginx/nginx.conf.template в Calvanex.Services, 
            // но оставить в Calvanex.ExtensionComponents для совместимости с обновлениями с предыдущих версий
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "\tlocation /Admin/StudyFlowREST/Upload {",
                                            "\t\tproxy_pass {node_hostname};",
                                            "\t\tlimit_req zone=limit_upload;",
                                            "\t\tclient_max_body_size 100m;",
                                            "\t}",
                                        }, "location /Admin/LmsIntegrationAppearance/ShowPicture {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // Each of this call and the next uses the first line of the other's block as its
            // anchor, and the static-file block is the one written last.
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            @"	location ~* /api-exam/([\w\W]+) {",
                                            "\t\tproxy_set_header Host $host;",
                                            "\t\tproxy_set_header X-Real-IP $remote_addr;",
                                            "\t\tproxy_pass http://127.0.0.1:9045/$1$is_args$args;",
                                            "\t}",
                                        }, "location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
            AddBlockAfterBlockDeleteOld(new[]
                                        {
                                            "\tlocation ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {",
                                            "\t\taccess_log off;",
                                            "",
                                            "\t\tproxy_pass {node_hostname};",
                                            "\t\tproxy_cache STATIC;",
                                            "\t\tproxy_ignore_headers \"Set-Cookie\";",
                                            "\t\tproxy_hide_header \"Set-Cookie\";",
                                            "\t}",
                                        }, @"location ~* /api-exam/([\w\W]+) {", CalvanexPaths.Default.NginxNodeConfTemplate);

            AddLinesAfterLine(new[]
                              {
                                  @"	",
                                  @"	{sharp_comment}ssl on;",
                                  @"	{sharp_comment}ssl_certificate cert/server.crt;",
                                  @"	{sharp_comment}ssl_certificate_key cert/server.key;",
                              }, "server_name  {proxy_hostname};", CalvanexPaths.Default.NginxNodeConfTemplate);

            AddLinesAfterLine(new[]
                              {
                                  @"    server_names_hash_bucket_size  64;",
                              }, "http {", CalvanexPaths.Default.NginxConfTemplate);

            // The limit_upload zone defined here is the one the Upload location block above refers
            // to with limit_req; nginx accepts that reference only if the zone is defined in the
            // http context. Here 10m is the zone's shared memory and 1r/s is the rate.
            AddLinesAfterLine(new[]
                              {
                                  @"	",
                                  @"	limit_req_zone $binary_remote_addr zone=limit_upload:10m rate=1r/s;",
                              }, "proxy_intercept_errors on;", CalvanexPaths.Default.NginxConfTemplate);

            this.ChangeSupervisorConfig<SupervisorConfigJsonModels>(c =>
            {
                // Zero is treated as unset, so a nonzero value configured earlier is kept.
                if (c.CheckThatPostgresIsStartedRetry == 0)
                {
                    c.CheckThatPostgresIsStartedRetry = 10;
                }

                // Only a null or empty value is replaced, so an existing sink entry survives the
                // update.
                if (string.IsNullOrEmpty(c.CalvanexSinkMicroservice))
                {
                    c.CalvanexSinkMicroservice = @"microservices/Calvanex.Sink/Calvanex.Sink|9046";
                }
            });

            this.ReplaceConnectionStringInSinkMicroservice();
        }

        private void ReplaceConnectionStringInSinkMicroservice()
        {
            // If either settings file is missing, nothing is written.
            if (File.Exists(Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Exam/appsettings.json"))
                && File.Exists(Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Sink/appsettings.json")))
            {
                var examSettings = JsonSerializer.DeserializeFromString<MicroservicesAppSettingsJsonModel>(
                    File.ReadAllText(Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Exam/appsettings.json")));
                string sinkSettingsPath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Sink/appsettings.json");
                var sinkSettings = JsonSerializer.DeserializeFromString<MicroservicesAppSettingsJsonModel>(File.ReadAllText(sinkSettingsPath));
                sinkSettings.ConnectionStrings.DefaultConnection = examSettings.ConnectionStrings.DefaultConnection;
                // The merged settings are serialized and then formatted before the sink file is
                // overwritten.
                File.WriteAllText(sinkSettingsPath, JsvFormatter.Format(JsonSerializer.SerializeToString(sinkSettings)));
            }
        }

        private void TryInsertDefaultStudyFlow(ISessionManager sessionManager)
        {
            // Starting at -1 means a null scalar counts as "no rows" and leads to the insert.
            var result = -1;
            using (var cmd = sessionManager.Get().Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(id) FROM studyflows";
                var queryResult = cmd.ExecuteScalar();
                if (queryResult != null)
                {
                    // The scalar goes through ToString and int.Parse because the driver's runtime
                    // type for COUNT is not assumed here.
                    result = int.Parse(queryResult.ToString());
                }
            }

            if (result < 1)
            {
                // Single quotes in the values are doubled to escape them inside the SQL literals;
                // for example, O'Brien becomes O''Brien. A null name or URL interpolates as an
                // empty string, which gives ''. maxquantity is written as the quoted literal '0'.
                Sql.ExecuteNonQuery(
                    $@"INSERT INTO studyflows(id, name, maxquantity, cloudurl)
                   VALUES ('{Guid.NewGuid()}', '{StudyFlow.DefaultStudyFlow?.Replace("'", "''")}', '{0}', '{CloudInformation.DefaultUrl?.Replace("'", "''")}');",
                    sessionManager);
            }
        }

        private void TryAddBrefingReports(ISessionManager sessionManager)
        {
            var result = -1;
            using (var cmd = sessionManager.Get().Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(id) FROM reports WHERE reporttype = 6";
                var queryResult = cmd.ExecuteScalar();
                if (queryResult != null)
                {
                    result = int.Parse(queryResult.ToString());
                }
            }

            // With 0 to 4 type-6 rows, all of them are deleted and five new ones are inserted. For
            // example, with 3 existing rows the table ends with exactly 5. With 5 or more, nothing
            // changes.
            if (result < 5)
            {
                Sql.ExecuteNonQuery("DELETE FROM reports WHERE reporttype = 6", sessionManager);
                // The five INSERT statements are joined into one batch, so a single
                // ExecuteNonQuery call inserts them all.
                var builder = new StringBuilder();
                builder.Append(GetInsertReportSql(ReportNames.BriefingResult01, "BriefingResult01.xml") ?? string.Empty);
                builder.Append(GetInsertReportSql(ReportNames.BriefingResult02, "BriefingResult02.xml") ?? string.Empty);
                builder.Append(GetInsertReportSql(ReportNames.BriefingResult03, "BriefingResult03.xml") ?? string.Empty);
                builder.Append(GetInsertReportSql(ReportNames.BriefingResult04, "BriefingResult04.xml") ?? string.Empty);
                builder.Append(GetInsertReportSql(ReportNames.BriefingResult05, "BriefingResult05.xml") ?? string.Empty);
                Sql.ExecuteNonQuery(builder.ToString(), sessionManager);
            }
        }

        /// <summary>
        /// Returns one INSERT statement that ends in a semicolon, so several can be joined into one
        /// batch. Each call gets a new GUID, and reporttype is always 6 to match the count and
        /// delete filters above. Quotes in the name and path are doubled, and isusertemplate is
        /// written as the literal 'true'.
        /// </summary>
        private string GetInsertReportSql(string name, string templatePath)
        {
            return $@"INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)
                   VALUES ('{Guid.NewGuid()}', '{name?.Replace("'", "''")}', {6}, '{templatePath?.Replace("'", "''")}', 'true');";
        }
    }
}
