/*
 * Reads every entry of the assembly's embedded .g.resources resource as an XML schema and returns
 * them together in a new XmlSchemaSet.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Schema;

namespace Calvanex.Utils.Export.Dto.Schema
{
	public static class SchemaProvider
	{
		public static XmlSchemaSet GetSchemas()
		{
			var assembly = typeof(SchemaProvider).Assembly;
			var resourcesName = assembly.GetName().Name + ".g.resources";

			using (var stream = assembly.GetManifestResourceStream(resourcesName))
			using (var resources = new ResourceReader(stream))
			{
				var schemas = resources.Cast<DictionaryEntry>().Select(entry => XmlSchema.Read((Stream)entry.Value, (sender, e) =>
				{
					if (e.Exception != null)
					{
						throw e.Exception;
					}
				}));

				var schemaSet = new XmlSchemaSet();
				// The Select is lazy, so each schema is parsed here, while the resource reader is
				// still open.
				foreach (var schema in schemas)
				{
					schemaSet.Add(schema);
				}
				return schemaSet;
			}
		}
	}
}
