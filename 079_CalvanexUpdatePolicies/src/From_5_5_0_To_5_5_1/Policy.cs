/*
 * Carries the nginx templates from 5.5.0 to 5.5.1; no data is changed. In the main template the
 * access_log line is moved to just after "http {". The node template gets a /api/ location that
 * returns 403, with every line prefixed by the {sharp_comment_for_api} placeholder. The scorms
 * media location added by the 5.4.9→5.5.0 policy is replaced by one with an extra outer capture.
 */
using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_5_0_To_5_5_1
{
    [Policy("5.5.0", "5.5.1", 26, CatalogueSchemaVersion = 39, ExamSchemaVersion = 58)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            ModifyNginxConfig();
        }

        void ModifyNginxConfig()
        {
            // Deleting the line first, then re-adding it after "http {", puts it in a known place
            // wherever it was before.
            DeleteLine("\taccess_log  \"{logs_folder}/access.log\";", CalvanexPaths.Default.NginxConfTemplate);

            AddLinesAfterLine(new string[]{
                "\taccess_log  \"{logs_folder}/access.log\";"
            },
            "http {",
            CalvanexPaths.Default.NginxConfTemplate);

            AddBlockAfterBlockDeleteOld(new string[]{
                "\t{sharp_comment_for_api}location /api/ {",
                "\t\t{sharp_comment_for_api}return 403;",
                "\t{sharp_comment_for_api}}"
            },
                "location ~* /api-exam/([\\w\\W]+) {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            DeleteBlock(
                "location ~* /!/scorms.ecp/(\\d+)/*.*?/((.*/)?(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin)))$ {",
                CalvanexPaths.Default.NginxNodeConfTemplate);

            // Here $1 is the whole path after scorms.ecp/, $2 the id, $3 the path below the id,
            // and $5 the bare file name. try_files tries the path as given, then /id/path, then
            // /id/file.
            AddBlockAfterBlockDeleteOld(new string[]{
                "\tlocation ~* /!/scorms.ecp/((\\d+)/*.*?/((.*/)?(.*\\.(mp4|flv|mp3|wav|ogg|swf|bin))))$ {",
                "\t\troot video;",
                "\t\tproxy_pass {node_hostname};",
                "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "\t\ttry_files /$1 /$2/$3 /$2/$5 @fallback;",
                "\t\terror_log  \"{logs_folder}/error.log\"  error;",
                "\t\tflv;",
                "\t\tmp4;",
                "\t\tmp4_buffer_size       64k;",
                "\t\tmp4_max_buffer_size   128k;",
                "\t}"
            },
                "location / {",
                CalvanexPaths.Default.NginxNodeConfTemplate);
        }
    }
}
