/*
 * Migrates two things for version 3.2.0: the local startup.xml and the commissioner table.
 * BeforeModuleLoaded rewrites a legacy startup.xml whose root is "startup" into a data-contract
 * document holding one LocalNodeInfo for the default node, built from the entry whose path matches
 * the platform root, and keeps a numbered backup of the old file. ModifyStructure runs only while
 * the commissioner table lacks CommissionId. It reads every existing row into memory, drops and
 * recreates the table with Role and CommissionId, then saves one new commission holding all those
 * commissioners, so the read must come before the drop.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Core.Cluster.Local;

using Commission = Calvanex.Domain.LearningCenter.Entities.Commission;
using Commissioner = Calvanex.Domain.LearningCenter.Entities.Commissioner;

using I18N = Calvanex.I18N;
using log4net;

namespace Calvanex.UpdatePolicies.From_3_1_0_To_3_2_0
{
	[Policy("3.1.0", "3.2.0")]
	public class Policy: PolicyBase
	{
		private const string XmlSchemaNamespace =				"http://www.w3.org/2001/XMLSchema-instance";
		private const string DataContractNamespace =			"http://schemas.datacontract.org/2004/07/Calvanex.Core.Cluster.Local";
		private const string ArraysNamespace =					"http://schemas.microsoft.com/2003/10/Serialization/Arrays";

		/// <summary>
		/// Trims spaces, backslashes and slashes from both ends so trailing separators don't break
		/// the comparison, e.g. "C:\Calvanex\" becomes "C:\Calvanex".
		/// </summary>
		protected virtual string NormalizePath(string path)
		{
			return path.Trim(new char[] { '\x20', '\\', '/' });
		}

		public override void BeforeModuleLoaded()
		{
			base.BeforeModuleLoaded();

			var fileName = Path.Combine(PlatformPaths.Default.Modules, "Win32Service", "startup.xml");

			if(!File.Exists(fileName)) {
				return;
			}

			var doc = XDocument.Load(fileName);
			var root = doc.Root;

			// A file already converted has a different root name, so running this step again
			// leaves it untouched.
			if(!root.Name.LocalName.Equals("startup", StringComparison.OrdinalIgnoreCase)) {
				return;
			}

			var parameters = new XElement(XName.Get("Params", DataContractNamespace));
			var platformRoot = NormalizePath(PlatformPaths.Default.Root);
			var localNodeInfo = new XElement(
				XName.Get("LocalNodeInfo", DataContractNamespace),
				new XElement(
					XName.Get("ActivationKey", DataContractNamespace),
					new XAttribute(XName.Get("nil", XmlSchemaNamespace), "true")),
				new XElement(XName.Get("Name", DataContractNamespace), new XText(Platform.DefaultNodeName)),
				parameters
			);

			// Only the first entry whose normalized path matches the platform root is used; the
			// break below stops the loop.
			foreach(var entry in root.Elements(XName.Get("entry"))) {
				var pathAttribute = entry.Attribute(XName.Get("path"));
				if(pathAttribute == null || !NormalizePath(pathAttribute.Value).Equals(platformRoot, StringComparison.OrdinalIgnoreCase))
					continue;

				foreach(var child in entry.Elements()) {
					// Takes the child's first text node, or an empty string when it has none, e.g.
					// <port>8080</port> gives "8080".
					var nodeValue = child.Nodes().OfType<XText>().Select(t => t.Value).FirstOrDefault() ?? string.Empty;

					// The port becomes a Port element of LocalNodeInfo, added after Params; every
					// other child becomes a key/value pair named after the element.
					if(child.Name.LocalName.Equals("port", StringComparison.OrdinalIgnoreCase)) {
						localNodeInfo.Add(new XElement(
							XName.Get("Port", DataContractNamespace),
							new XText(nodeValue)
						));

						continue;
					}

					parameters.Add(new XElement(
						XName.Get("KeyValueOfstringstring", ArraysNamespace),
						new XElement(XName.Get("Key", ArraysNamespace), new XText(child.Name.LocalName)),
						new XElement(XName.Get("Value", ArraysNamespace), new XText(nodeValue))
					));
				}

				break;
			}

			// With no matching entry, or one holding only a port, the file is left as it is.
			if(!parameters.Elements().Any())
				return;

			var startupDoc = new XDocument(
				new XElement(XName.Get("ArrayOfLocalNodeInfo", DataContractNamespace), localNodeInfo)
			);

			var backup = fileName + ".old";
			var backupName = backup;
			var index = 0;

			// Picks the first free name: startup.xml.old, then startup.xml.old.1,
			// startup.xml.old.2 and so on.
			while(File.Exists(backupName)) {
				backupName = String.Join(".", backup, ++index);
			}

			// The copy is made before the save, so the original survives as the backup.
			File.Copy(fileName, backupName);
			startupDoc.Save(fileName);
		}

		protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
		{
			base.ModifyStructure(repoFactory, sessionManager);

			var session = sessionManager.Get();

			if(!IsColumnExists(session, "Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Commissioner", "CommissionId")) {
				using(var cmd = session.Connection.CreateCommand()) {
					// One default commission collects every existing commissioner.
					var commission = new Commission() {
						Name = I18N.Domain.Commissioner.DefaultCommissionName
					};

					cmd.CommandText = "Select FullName, Position, IsChairman From Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Commissioner";
					using(var reader = cmd.ExecuteReader()) {
						while(reader.Read()) {
							var commissioner = new Commissioner() {
								FullName = reader.GetValue(0) as string,
								Position = reader.GetValue(1) as string,
								IsChairman = (bool)reader.GetValue(2),
								Commission = commission
							};

							// Only chairmen get a role; the others keep Role unset.
							if(commissioner.IsChairman) {
								commissioner.Role = I18N.Domain.Commissioner.ChairmanRole;
							}

							commission.Commissioners.Add(commissioner);
						}
					}

					// The rows already sit in memory, so dropping the table loses nothing but
					// their old ids.
					cmd.CommandText = "Drop Table If Exists Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Commissioner;";
					cmd.ExecuteNonQuery();

					cmd.CommandText = @"
                        create table Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Commissioner (
                            Id  integer primary key autoincrement,
                            FullName TEXT,
                            Position TEXT,
                            Role TEXT,
                            IsChairman BOOL,
                            CommissionId INT,
                            constraint FKC0A4F8A191CF0DAB foreign key (CommissionId) references Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Commission)";
					cmd.ExecuteNonQuery();

					var commissionRepo = repoFactory.CreateFor<Commission, Int32>();
					commissionRepo.Save(commission);
				}
			}
		}
	}
}
