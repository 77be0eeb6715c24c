/*
 * Edits the nginx node config template with four edits. It adds an upload location with a
 * 60-minute timeout and a cached location for briefing and instruction files. It moves the
 * server_name placeholder to after the listen line. It replaces the root location with one that
 * has longer timeouts. Each edit passes the block lines, an anchor line that the block is placed
 * relative to, and the template path. The strings are ordinary literals, not interpolated, so
 * tokens in braces such as {node_hostname} are written into the template as they are. The leading
 * tabs keep the template's indentation.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_3_To_3_5_5
{
    [PolicyAttribute(from: "3.5.3", to: "3.5.5")]
    public class Policy : PolicyBase
    {
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            #region Костыляем таймауты в конфиг из-за жалоб
            // 60-минутный таймаут заливки материалов
            base.AddBlockAfterBlockDeleteOld(new string[]
            {
                    "	# 60 minutes timeout to material`s upload",
                    "	location /Admin/BriefingsUpdate/Upload {",
                    "		proxy_pass {node_hostname};",
                    "		client_max_body_size 24000m;",
                    "		proxy_send_timeout 3600;",
                    "		proxy_read_timeout 3600;", 
                    "	}"
            }, "location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion

            #region Костыляем проблему с пустым местом вместо сертификата в стриминге
            // The 600-second timeouts here are shorter than the 3600 seconds of the upload block.
            // proxy_cache_valid keeps 200 responses for 525600 minutes and ignores the caching
            // headers that are sent back.
            base.AddBlockAfterBlockDeleteOld(new string[]
            {
                    "	location ~* /(ShowBriefing|ShowInstruction)/(GetFile|ShowText)* {",
                    "		access_log off;", 
                    "",
                    "		proxy_pass {node_hostname};",
                    "		proxy_cache STATIC;",
                    "		proxy_ignore_headers	\"Set-Cookie\";",
                    "		proxy_hide_header		\"Set-Cookie\";",
                    "		proxy_ignore_headers	X-Accel-Expires;", 
                    "		proxy_ignore_headers	Expires;", 
                    "		proxy_ignore_headers	Cache-Control;", 
                    "		proxy_cache_valid 200 525600m;", 
                    "		client_max_body_size 12288m;",
                    "		proxy_send_timeout 600;",
                    "		proxy_read_timeout 600;", 
                    "	}"
            }, "location @fallback {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion

            #region Костыляем неправильное заполнение server_name
            //Костыляем косяк с неправильным заполнением 'server_name;'
            base.DeleteLine("server_name  {proxy_hostname};", CalvanexPaths.Default.NginxNodeConfTemplate);
            // The deleted line and the added one are literal template text, so they only match if
            // the template still has the exact spacing shown.
            base.AddLinesAfterLine(new string[] {
                "	{server_name;}"
            }, "listen       {proxy_port};", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion

            #region Костыляем таймауты в конфиг из-за жалоб
            // The anchor is the SyncProfiles location line that the 3.5.1 to 3.5.3 policy writes
            // into the same template, so this block relies on that earlier edit being present.
            base.AddBlockAfterBlockDeleteOld(new string[]
            {
                    "	location / {",
                    "		proxy_pass {node_hostname};",
                    "		client_max_body_size 12288m;",
                    "		proxy_send_timeout 300;",
                    "		proxy_read_timeout 300;", 
                    "		proxy_set_header Host $host;",
                    "	}"
            }, "location /Admin/Worker/SyncProfiles {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion
        }
    }
}
