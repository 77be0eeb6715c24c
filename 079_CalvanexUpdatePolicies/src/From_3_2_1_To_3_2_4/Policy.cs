/*
 * Renames the converted startup.xml root from ArrayOfLocalNodeInfo to ArrayOfNodeInfo. Each
 * LocalNodeInfo named after the default node becomes NodeInfo with an xsi:type of
 * "DefaultNodeInfo". The file is then saved over a numbered backup.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using JALNOTIX.Core;
using Calvanex.Core;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Update;

namespace Calvanex.UpdatePolicies.From_3_2_1_To_3_2_4
{
    [Policy("3.2.1", "3.2.4")]
    public class Policy: PolicyBase
    {
		private const string SchemaInstance =	"http://www.w3.org/2001/XMLSchema-instance";
		private const string Default =			"http://schemas.datacontract.org/2004/07/Calvanex.Core.Cluster.Local";

		public override void BeforeModuleLoaded()
		{
			var fileName = System.IO.Path.Combine(PlatformPaths.Default.Modules, "Win32Service", "startup.xml");

			if(!System.IO.File.Exists(fileName)) {
				return;
			}

			var doc = XDocument.Load(fileName);

			// The comparison is case-sensitive; any other root returns without writing, so a
			// second run changes nothing.
			if(String.Equals(doc.Root.Name.LocalName, "ArrayOfLocalNodeInfo")) {
				doc.Root.Name = XName.Get("ArrayOfNodeInfo", Default);
			}
			else {
				return;
			}

			foreach(var element in doc.Root.Elements()) {
				if(!String.Equals(element.Name.LocalName, "LocalNodeInfo"))
					continue;

				var nameElement = element.Element(XName.Get("Name", Default));
				// Nodes with no Name or another name keep their LocalNodeInfo element name.
				if(nameElement == null || !String.Equals(Platform.DefaultNodeName, nameElement.Value, StringComparison.OrdinalIgnoreCase))
					continue;

				element.Name = XName.Get("NodeInfo", Default);
				element.Add(new XAttribute(XName.Get("type", SchemaInstance), typeof(DefaultNodeInfo).Name));
			}

			// Backups are numbered the same way as in the 3.1.0 policy, and the copy happens
			// before the save.
			var backup = fileName + ".old";
			var backupName = backup;
			var index = 0;

			while(System.IO.File.Exists(backupName)) {
				backupName = String.Join(".", backup, ++index);
			}

			System.IO.File.Copy(fileName, backupName);
			doc.Save(fileName);
		}
	}
}
