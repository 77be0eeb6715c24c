/*
 * Update step from 3.1.0 to 3.2.4, built on the 3.1.0-to-3.2.0 step. It reuses that step's
 * migration script. Before the module loads, it converts a startup.xml whose root is <startup>
 * into a ServiceStack-serialized NodeInfo array, keeping the old file as a numbered .old backup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using ServiceStack.Text;
using Calvanex.Core.Cluster.Local;
using JALNOTIX.Core;

namespace Calvanex.UpdatePolicies.From_3_1_0_To_3_2_4
{
    [Calvanex.Core.Update.Policy("3.1.0", "3.2.4")]
    public class Policy : From_3_1_0_To_3_2_0.Policy
    {
        /// <summary>
        /// Named explicitly, because PolicyBase's version would build the name from this class's
        /// own attribute and give 3_1_0-to-3_2_4.
        /// </summary>
        protected override string GetMigrationScriptName()
        {
            return "Calvanex.UpdatePolicies.3_1_0-to-3_2_0.MigrationScript.sql";
        }

        /// <summary>
        /// Puts back a leading '/' in front of the base result whenever the input started with one.
        /// </summary>
        protected override string NormalizePath(string path)
        {
            var normalized = base.NormalizePath(path);

            if (path.StartsWith("/"))
                normalized = "/" + normalized;

            return normalized;
        }

        public override void BeforeModuleLoaded()
        {
            var startupFile = Path.Combine(PlatformPaths.Default.Modules, "Win32Service", "startup.xml");

            if (!File.Exists(startupFile))
                return;

            var root = XDocument.Load(startupFile).Root;

            // Only a <startup> root is converted; any other root element leaves the file
            // untouched.
            if (!root.Name.LocalName.Equals("startup", StringComparison.OrdinalIgnoreCase))
                return;

            var items = new List<NodeInfo>();

            var platformRoot = NormalizePath(PlatformPaths.Default.Root);

            var i = 0;
            foreach (var xel in root.Elements(XName.Get("entry")))
            {
                var pathXEl = xel.Attribute(XName.Get("path"));

                if (pathXEl != null)
                {
                    // i counts only entries that have a path. For entries A (the platform root), B
                    // (no path) and C (another folder), A becomes the default node and C is named
                    // node2.
                    i++;

                    NodeInfo nodeInfo;

                    var nodePath = NormalizePath(pathXEl.Value);

                    if (!nodePath.Equals(platformRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        nodeInfo = new ExternalNodeInfo
                        {
                            Path = nodePath,
                            Name = string.Format("node{0}", i),
                        };
                    }
                    else
                    {
                        nodeInfo = new DefaultNodeInfo();
                    }

                    foreach (var param in xel.Elements())
                    {
                        var value = param.Nodes().OfType<XText>().Select(t => t.Value).FirstOrDefault() ?? string.Empty;

                        // A port child is parsed with int.Parse, so non-numeric text throws. Every
                        // other child goes into Params under its element name, with its first text
                        // node as the value, or an empty string if there is none.
                        if(param.Name.LocalName.Equals("port", StringComparison.OrdinalIgnoreCase))
                            nodeInfo.Port = int.Parse(value);
                        else
                            nodeInfo.Params.Add(param.Name.LocalName, value);

                    }

                    items.Add(nodeInfo);
                }
            }

            var backupSuffix = ".old";
            var backupFile = startupFile + backupSuffix;
            var tempFileCounter = 0;
            // Picks the first free backup name: startup.xml.old, then startup.xml.old.1,
            // startup.xml.old.2 and so on.
            while (File.Exists(backupFile))
            {
                backupFile = string.Join(".", startupFile + backupSuffix, ++tempFileCounter);
            }

            if (File.Exists(startupFile))
            {
                File.Copy(startupFile, backupFile);
                File.Delete(startupFile);
            }

            using (var stream = File.Create(startupFile))
            {
                XmlSerializer.SerializeToStream(items.ToArray(), stream);
            }
        }
    }
}
