using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace Calvanex.UpdatePolicies.From_5_3_9_1_To_5_4_0
{
    [Core.Update.Policy("5.3.9.1", "5.4.0", 18, CatalogueSchemaVersion = 27, ExamSchemaVersion = 45)]
    public class Policy : Core.Update.PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            AddBlockAfterBlockDeleteOld(new[]
            {
                "\tlocation ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf))$ {",
                "\t\troot video;",
                "\t\tproxy_pass {node_hostname};",
                "\t\ttry_files /$1/$2 @fallback;",
                "\t\terror_log  \"{logs_folder}/error.log\" error;",
                "\t\tflv;",
                "\t\tmp4;",
                "\t\tmp4_buffer_size       64k;",
                "\t\tmp4_max_buffer_size   128k;",
                "\t}"
            }, "location / {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // This is the same block for itranings.ecp. Its anchor is the opening line of the
            // scorms.ecp block from the previous call, so the two calls must stay in this order.
            AddBlockAfterBlockDeleteOld(new[]
            {
                "\tlocation ~* /!/itranings.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf))$ {",
                "\t\troot video;",
                "\t\tproxy_pass {node_hostname};",
                "\t\ttry_files /$1/$2 @fallback;",
                "\t\terror_log  \"{logs_folder}/error.log\" error;",
                "\t\tflv;",
                "\t\tmp4;",
                "\t\tmp4_buffer_size       64k;",
                "\t\tmp4_max_buffer_size   128k;",
                "\t}"
            }, "location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // Sends the zip-archive course update to {sub_hostname} rather than {node_hostname},
            // with 18000s (five-hour) proxy timeouts and a 51200m (50 GB) body limit.
            AddBlockAfterBlockDeleteOld(new[]
            {
                "\tlocation /Admin/SubscriptionPage/StartUpdateCoursesViaZipArchive {",
                "\t\tproxy_pass {sub_hostname};",
                "\t\tproxy_read_timeout 18000s;",
                "\t\tproxy_send_timeout 18000s;",
                "\t\tclient_max_body_size 51200m;",
                "\t}"
            }, "location /Admin/ExamsNotifications/ {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // Anchored on the itranings.ecp header from the second call, so it depends on that
            // call. The captured path is served from data/protocols_store two levels above the
            // root, and nginx answers 400 when no file matches.
            AddBlockAfterBlockDeleteOld(new[]
            {
                "\tlocation ~* /Admin/ProfileResult/DownloadProtocol/([\\w/.-]+) {",
                "\t\ttry_files /../../data/protocols_store/$1 =400;",
                "\t\terror_log  \"{logs_folder}/error.log\" error;",
                "\t}"
            }, "location ~* /!/itranings.ecp/(\\d+)/*.*/(.*\\.(mp4|flv|mp3|wav|ogg|swf))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);

            // The three old error_log lines that use a relative logs/ path are dropped here, and
            // their {logs_folder} replacements follow in the next call.
            DeleteLine("error_log  logs/error.log;", CalvanexPaths.Default.NginxConfTemplate);
            DeleteLine("error_log  logs/error.log  notice;", CalvanexPaths.Default.NginxConfTemplate);
            DeleteLine("error_log  logs/error.log  info;", CalvanexPaths.Default.NginxConfTemplate);

            // The leading empty string puts a blank line before the new error_log group.
            AddLinesAfterLine(new[]
            {
                "",
                "error_log  \"{logs_folder}/error.log\";",
                "error_log  \"{logs_folder}/error.log\" notice;",
                "error_log  \"{logs_folder}/error.log\" info;"
            }, "worker_processes  1;", CalvanexPaths.Default.NginxConfTemplate);

            // Sets a 16k buffer for the first part of the response, 64 buffers of 4k each, and a
            // 24k busy limit.
            AddLinesAfterLine(new[]
            {
                "",
                "\tproxy_buffer_size          16k;",
                "\tproxy_buffers            64 4k;",
                "\tproxy_busy_buffers_size    24k;",
            }, "default_type  application/octet-stream;", CalvanexPaths.Default.NginxConfTemplate);

            // Searches the whole nginx tree recursively for files named exactly dummy.txt.
            foreach (var dummyTxtPath in Directory.GetFiles(CalvanexPaths.Default.Nginx, "dummy.txt",
                SearchOption.AllDirectories))
            {
                // Failures are swallowed per file, so a locked or read-only dummy.txt neither
                // stops the remaining deletions nor fails the update.
                try
                {
                    File.Delete(dummyTxtPath);
                }
                catch
                {
                    // ignored
                }
            }

            ChangeSupervisorConfig<SupervisorConfigJsonModels>(c =>
            {
                // Set on every run, replacing whatever retry count the file held.
                c.CheckThatPostgresIsStartedRetry = 100;

                // An existing Sub entry is kept. Only a null or empty one gets the default
                // relative path and port 9048, and because IsNullOrEmpty is used, a
                // whitespace-only value is left as is.
                if (string.IsNullOrEmpty(c.CalvanexSubMicroservice))
                {
                    c.CalvanexSubMicroservice = "microservices/Calvanex.Sub/Calvanex.Sub|9048";
                }
            });

            // Passes the five Npgsql keyword prefixes for Calvanex.Sub/appsettings.json, the same
            // list the 5.4.7 step uses for Calvanex.Stat.
            ChangePostgreConnStrParamsInMicroserviceConfig(module, "Calvanex.Sub", "appsettings.json",
                new List<string>
                {
                    "Host=",
                    "Port=",
                    "Username=",
                    "Password=",
                    "Database="
                });
        }
    }
}
