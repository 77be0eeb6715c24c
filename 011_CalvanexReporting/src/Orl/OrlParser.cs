/*
 * Loads an XML Spreadsheet document and turns each Row of its first worksheet's Table into an
 * OrlRow through OrlStatementFactory. One OrlParsingContext is shared by all rows in document
 * order. Once built, the Row elements and table attributes are removed from the XML. The returned
 * OrlDomProvider holds this stripped document together with the parsed rows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl
{
	public class OrlParser
	{
		#region Namespaces
		internal const string O = "urn:schemas-microsoft-com:office:office";
		internal const string X = "urn:schemas-microsoft-com:office:excel";
		internal const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
		internal const string Html = "http://www.w3.org/TR/REC-html40";
		/// <summary>
		/// Default is the same URI as Ss, and every element lookup in Parse uses it.
		/// </summary>
		internal const string Default = "urn:schemas-microsoft-com:office:spreadsheet";

		/// <summary>
		/// Maps each namespace URI to its conventional prefix.
		/// </summary>
		internal static Dictionary<string, string> NamespaceDict = new Dictionary<string, string>()
		{
			{O, "o" },
			{X, "x" },
			{Ss, "ss" },
			{Html, "html" }
		};
		#endregion

		private OrlStatementFactory _factory;

		public OrlParser()
		{
			_factory = new OrlStatementFactory();
		}

		public OrlDomProvider Parse(Stream stream)
		{
			var doc = XDocument.Load(stream);
			// Only the first Worksheet is read. Null is returned if the document has no worksheet
			// or no table.
			var worksheet = doc.Root.Elements(XName.Get("Worksheet", Default)).FirstOrDefault();
			if (worksheet == null) return null;
			var table = worksheet.Element(XName.Get("Table", Default));
			if (table == null) return null;

			//Удаление всех табличных атрибутов
			XmlHelper.RemoveTableAttributes(table);

			//Выполняем разбор строки для контекста заголовка
			var ctx = new OrlParsingContext();

			// ToList builds every row now. The lazy query would otherwise find no Row elements
			// once they are removed below.
			var rows = table.Elements(XName.Get("Row", Default))
				.Select(r => _factory.CreateRow(r, ctx)).ToList();

			//Удаляем строки, тк они нам теперь не нужны
			table.Elements(XName.Get("Row", Default)).Remove();

			return new OrlDomProvider(doc, rows);
		}
	}
}
