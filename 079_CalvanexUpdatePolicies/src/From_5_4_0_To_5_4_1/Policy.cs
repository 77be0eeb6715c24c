/*
 * Carries an installation from 5.4.0 to 5.4.1 through one override,
 * ModifyConfigApplicationSettings, whose steps run in a fixed order. Two nginx location blocks are
 * added to the node template, the exam service config gets a default path, and a PostgreSQL locale
 * folder is removed. Then proxy values scraped from the sub service config are inserted as a
 * GlobalStorage row. Only that last step uses the connection factory passed to the base class.
 */
using System;
using System.IO;
using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using ServiceStack;
using ServiceStack.Text;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_4_0_To_5_4_1
{
    [Policy("5.4.0", "5.4.1", 19, CatalogueSchemaVersion = 28, ExamSchemaVersion = 46)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            var robotsTxtBlock = new string[]
            {
                @"	location = /robots.txt {",
                @"		root txt;",
                @"	}"
            };
            AddBlockAfterBlockDeleteOld(robotsTxtBlock, "location /Admin/SubscriptionPage/StartUpdateCoursesViaZipArchive {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // {node_hostname} is in a verbatim, non-interpolated string, so the braces reach the
            // template literally; 18000s gives this proxy five hours to read and send.
            var createTicketsBlock = new string[]
            {
                @"   location /Admin/CreateCourse/CreateTickets {",
                @"       proxy_pass {node_hostname};",
                @"       proxy_read_timeout 18000s;",
                @"       proxy_send_timeout 18000s;",
                @"   }"
            };
            AddBlockAfterBlockDeleteOld(createTicketsBlock, "location /Admin/CreateCourse/Update {", CalvanexPaths.Default.NginxNodeConfTemplate);

            this.ModifyCalvanexExamConfig();

           // Removed recursively; the Exists check keeps a rerun, or an install without this
           // folder, from throwing.
           string removingPath = Path.Combine(PlatformPaths.Default.PostgreSQL, "share", "locale", "ru");
            if (Directory.Exists(removingPath))
            {
                Directory.Delete(removingPath, true);
            }

            this.ModifySubConfigProxyServerSettings();
        }

        private void ModifyCalvanexExamConfig()
        {
            string path = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, @"microservices/Calvanex.Exam/appsettings.json");
            // A missing or blank exam config makes this step a no-op.
            if (!File.Exists(path))
            {
                return;
            }

            string examData = File.ReadAllText(path);
            if (string.IsNullOrWhiteSpace(examData))
            {
                return;
            }

            CalvanexExamConfig calvanexExamConfig = examData.FromJson<CalvanexExamConfig>();
            // Only a blank path is replaced, yet the file is rewritten regardless, holding only
            // the properties CalvanexExamConfig models.
            if (string.IsNullOrWhiteSpace(calvanexExamConfig.CalvanexAatPath))
            {
                calvanexExamConfig.CalvanexAatPath = "./../../modules/Calvanex/Calvanex.aat";
            }
            
            File.WriteAllText(path, JsvFormatter.Format(calvanexExamConfig.ToJson()));
        }

        private void ModifySubConfigProxyServerSettings()
        {
            string path = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, @"microservices/Calvanex.Sub/appsettings.json");

            var proxySettings = new NetworkProxyServerSettings();
            // The file is scanned as text line by line rather than parsed as JSON; a missing file
            // makes StreamReader throw FileNotFoundException.
            using (var sr = new StreamReader(path))
            {
                string str = string.Empty;
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    // The value starts after the first colon, so '"ProxyAddress":
                    // "proxyhost:8080",' keeps proxyhost:8080 whole after the trims; a line with
                    // no colon gives pos 0.
                    int pos = line.IndexOf(':') + 1;

                    switch (line)
                    {
                        case var prop when line.Contains("ProxyAddress"):
                            str = line.Substring(pos).Trim().Trim(',').Trim('"');
                            proxySettings.ProxyAddress = str;
                            if (!string.IsNullOrEmpty(proxySettings.ProxyAddress))
                                proxySettings.UseNetworkProxyServerSettings = true;
                            break;
                        case var prop when line.Contains("BypassProxyOnLocal"):
                            str = line.Substring(pos).Trim().Trim(',').Trim('"').ToLower();
                            // The value is lower-cased first, so True and true both give true; any
                            // other text gives false.
                            proxySettings.BypassProxyOnLocal = str.Equals("true") ? true : false;
                            break;
                        case var prop when line.Contains("ProxyLogin"):
                            str = line.Substring(pos).Trim().Trim(',').Trim('"');
                            proxySettings.ProxyLogin = str;
                            break;
                        case var prop when line.Contains("ProxyPassword"):
                            str = line.Substring(pos).Trim().Trim(',').Trim('"');
                            proxySettings.ProxyPassword = str;
                            break;
                        default:
                            break;
                    }
                }
            }

            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // A row is inserted on each call under a fixed key, with NodeId Guid.Empty and the
                // settings as ServiceStack JSON, even when all fields are empty.
                var entity = new GlobalStoragePartition()
                {
                    Key = "Calvanex.Domain.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Common.Nodes.NetworkProxyServerSettings",
                    Value = JsonSerializer.SerializeToString<NetworkProxyServerSettings>(proxySettings),
                    NodeId = Guid.Empty
                };
                db.Insert(entity);
            }
        }
    }
}
