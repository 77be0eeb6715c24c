/*
 * Rewrites the nginx node config template without any line that contains "{sharp_comment}ssl on;".
 * The lines are copied to a temp file, which then replaces the original.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;
using System.IO;

namespace Calvanex.Briefing.UpdatePolicies.From_3_6_1_To_3_6_2
{
    [PolicyAttribute(from: "3.6.1", to: "3.6.2")]
    public class Policy : PolicyBase
    {
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            ModifyNginxNodeConfigTemplate();
        }

        private void ModifyNginxNodeConfigTemplate()
        {
            string tempPath = CalvanexPaths.Default.NginxNodeConfTemplate + ".temp";
            string line;
            using (var writer = new StreamWriter(tempPath))
            {
                using (var reader = new StreamReader(CalvanexPaths.Default.NginxNodeConfTemplate))
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        // The match is a substring test, so it does not depend on indentation, and
                        // every matching line is dropped.
                        if (!line.Contains("{sharp_comment}ssl on;"))
                        {
                            writer.WriteLine(line);
                        }
                    }
                }
            }

            // The delete comes first because File.Move will not overwrite an existing file.
            File.Delete(CalvanexPaths.Default.NginxNodeConfTemplate);

            File.Move(tempPath, CalvanexPaths.Default.NginxNodeConfTemplate);
        }
    }
}
