/*
 * Update step from 3.2.0 to 3.2.1 that runs before the module loads. It removes the
 * Calvanex.LocalClusterManagement module folder, then reads startup.xml as a
 * ServiceStack-serialized LocalNodeInfo array and moves each node's "port" parameter into its Port
 * property. The file is rewritten, after a numbered .old backup, only when some node had such a
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ServiceStack.Text;
using Calvanex.Core.Cluster.Local;
using Calvanex.Configuration;
using JALNOTIX.Core;

namespace Calvanex.UpdatePolicies.From_3_2_0_To_3_2_1
{
    [Calvanex.Core.Update.Policy("3.2.0", "3.2.1")]
    public class Policy : Calvanex.Core.Update.PolicyBase
    {
        #region overrides
        public override void BeforeModuleLoaded()
        {
            var directoryName = Path.Combine(PlatformPaths.Default.Modules, "Calvanex.LocalClusterManagement");
            if (Directory.Exists(directoryName))
            {
                Directory.Delete(directoryName, true);
            }

            var startupFile = Path.Combine(PlatformPaths.Default.Modules, "Win32Service", "startup.xml");

            if (!File.Exists(startupFile)) 
                return;

            var changed = false;

            LocalNodeInfo[] nodes;
            try
            {
                using (var reader = File.OpenRead(startupFile))
                {
                    nodes = XmlSerializer.DeserializeFromStream<LocalNodeInfo[]>(reader);
                }
            }
            catch
            {
                // file is not serialized by service stack
                // just skip this migration
                return;
            }
            


            // A port value that is not an integer falls back to
            // CalvanexServerConfiguration.DefaultServerPort. Either way the entry leaves Params,
            // so a second run finds nothing to change.
            foreach (var node in nodes)
            {
                string portString;
                if (node.Params.TryGetValue("port", out portString))
                {
                    int port;
                    if (!int.TryParse(portString, out port))
                    {
                        port = CalvanexServerConfiguration.DefaultServerPort;
                    }

                    node.Port = port;
                    node.Params.Remove("port");
                    changed = true;
                }
            }

            if (changed)
            {
                var backupSuffix = ".old";
                var backupFile = startupFile + backupSuffix;
                var tempFileCounter = 0;
                // Same backup naming as the 3.1.0-to-3.2.4 step: .old, then .old.1, .old.2 and so
                // on.
                while (File.Exists(backupFile))
                {
                    backupFile = string.Join(".", startupFile + backupSuffix, ++tempFileCounter);
                }
    
                File.Copy(startupFile, backupFile);
                File.Delete(startupFile);

                // The file was just deleted, so OpenWrite creates a fresh one, and no old bytes
                // remain after the new content.
                using (var writer = File.OpenWrite(startupFile))
                {
                    XmlSerializer.SerializeToStream(nodes, writer);
                }
            }
        }
        #endregion
    }
}
