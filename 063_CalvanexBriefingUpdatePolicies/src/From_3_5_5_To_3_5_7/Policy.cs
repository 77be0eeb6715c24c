/*
 * After the module loads, rewrites every .xslt file in the journals and schedules folders so that
 * each opening xsl:text tag is joined with the line after it. Then it hands off to the base config
 * merge. Nginx template changes come in a separate override.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;
using System.IO;
using System.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_5_To_3_5_7
{
    [PolicyAttribute(from: "3.5.5", to: "3.5.7")]
    public class Policy : PolicyBase
    {
        public override void AfterModuleLoaded(IModule module)
        {
            #region Костыляем выгрузку журналов по обучению
            // Directory.GetFiles without a search option reads only the top folder of each path,
            // not subfolders.
            foreach (var file in Directory.GetFiles(BriefingPaths.Journals, "*.xslt")
                .Concat(Directory.GetFiles(BriefingPaths.Schedules, "*.xslt")))
            {
                string tempPath = file + ".temp";
                string line;
                using (var writer = new StreamWriter(tempPath))
                {
                    using (var reader = new StreamReader(file))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            // The match is on the trimmed line, so the tag is found whatever its
                            // indentation. A line that has already been merged no longer matches
                            // exactly, so running this a second time changes nothing.
                            if (line.Trim() == "<xsl:text disable-output-escaping=\"yes\" >")
                            {
                                var nextLine = reader.ReadLine();
                                // For example, an indented tag line followed by "    abc" becomes
                                // the tag with its trailing spaces removed, followed directly by
                                // "abc". At end of file, the tag is only trimmed at its end. The
                                // merged line is not checked again.
                                line = nextLine != null ? line.TrimEnd() + nextLine.TrimStart() : line.TrimEnd();
                            }
                            writer.WriteLine(line);
                        }
                    }
                }

                // The original is deleted first because File.Move fails if the target exists.
                File.Delete(file);

                File.Move(tempPath, file);
            }
            #endregion

            // This base call runs after the rewrite, so the config merge in PolicyBase comes last.
            base.AfterModuleLoaded(module);
        }

        public override void ModifyConfigApplicationSettings(IModule module)
        {
            #region Костыляем таймауты в конфиг из-за жалоб
            base.AddBlockAfterBlockDeleteOld(new string[]
            {
                    "\tlocation /!/instructions {",
                    "\t\tproxy_pass {node_hostname};",
                    "\t\tclient_max_body_size 12288m;",
                    "\t\tproxy_send_timeout 300;",
                    "\t\tproxy_read_timeout 300;",
                    "\t}"
            }, "location /Admin/Worker/SyncProfiles {", CalvanexPaths.Default.NginxNodeConfTemplate);
            #endregion
        }
    }
}
