using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;
using System.IO;
using System.Xml.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_1_To_3_5_3
{
    [PolicyAttribute(from: "3.5.1", to: "3.5.3")]
    public class Policy : PolicyBase
    {
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            ModifyNginxNodeConfigTemplate();

            var configPath = Path.Combine(module.Context.Location, "web.config");
            ModifyMaxRequestLengthFromConfigFile(configPath);
        }

        private void ModifyNginxNodeConfigTemplate()
        {
            #region Костыляем отдачу файлов стриминга в nginx
            // Стриминг отдается кэширующей panel
            // nginx ставил стриминг на паузу, стриминг зависал в ожидании продолжения загрузки
            // устанавливаем на стадии закрузки заголовки блокирующие кэширование
            base.AddBlockAfterBlockDeleteOld(new string[] {
                "	location ~* /ShowBriefing/StreamingContent/(\\d+)/(.+)? {", 
                "		root briefings;",
                "		try_files /$1/$2 /$1/index.html /$1/autorun.html =404;",
                "		error_log  logs/error.log;",
                "		",
                "		add_header Last-Modified $date_gmt;",
                "		add_header Cache-Control 'no-store, no-cache';",
                "		if_modified_since off;",
                "		expires off;",
                "		etag off;",
                "	}"
            }, "location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion

            #region Костыляем статику в nginx
            // Костыляем определение статики в nginx, чтобы не грузилась они кэширующей panel
            // Проблема: стриминг приходилось закрывать в браузерах во время просмотра, дожидаться окончания
            //           загрузки файла, проверить изображение HEAD запросом
            // То ли поломалась параметризация адреса кеширующей panel: {node_cache_hostname;} -
            // не отдавала файлы с кэширующей panel
            // Поэтому всю статику нужно отдавать по {node_hostname}.
            base.AddBlockAfterBlockDeleteOld(new string[] {
                "	location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", 
                "		access_log off;", 
                "       ",
                "		proxy_pass {node_hostname};",
                "		proxy_cache STATIC;",
                "		proxy_ignore_headers \"Set-Cookie\";",
                "		proxy_hide_header \"Set-Cookie\";",
                "	}"
            }, "location ~* /ShowBriefing/StreamingContent/(\\d+)/(.+)? {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion

            #region Костыляем синхронизацию с предприятием
            base.AddBlockAfterBlockDeleteOld(new string[] {
                "	# 60 minutes timeout to synchronization with the Enterprise",
                "	location /Admin/Worker/SyncProfiles {",
                "		proxy_pass {node_hostname};",
                "		client_max_body_size 12288m;",
                "		proxy_send_timeout 3600;",
                "		proxy_read_timeout 3600;", 
                "	}",
            }, "location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion
        }

        private void ModifyMaxRequestLengthFromConfigFile(string configPath)
        {
            var config = XDocument.Load(configPath);
            var maxRequestLength = config
                                   .Element("configuration")
                                   .Element("system.web")
                                   .Element("httpRuntime")
                                   .Attribute("maxRequestLength");

            //если атрибут не существует или его значение не равно "204800", то ни чего не меняем
            if (maxRequestLength == null || maxRequestLength.Value != "204800")
            {
                return;
            }

            maxRequestLength.SetValue("5242880");

            config.Save(configPath);
        }
    }
}
