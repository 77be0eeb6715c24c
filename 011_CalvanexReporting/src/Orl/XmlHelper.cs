/*
 * Static helpers that adjust SpreadsheetML elements in place while report rows and tables are
 * produced. They strip size and index attributes, switch rows to auto-fit height, test whether a
 * rendered row shows any text, and write an element as raw markup.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Calvanex.Reporting.Orl.Expressions;

namespace Calvanex.Reporting.Orl
{
	internal class XmlHelper
	{
		/// <summary>
		/// Removes the table's default row height and its expanded row and column counts; the same
		/// element is returned for chaining.
		/// </summary>
		public static XElement RemoveTableAttributes(XElement table)
		{
			var defaultRowHeightAttr = table.Attribute(XName.Get("DefaultRowHeight", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (defaultRowHeightAttr != null) defaultRowHeightAttr.Remove();
			var expandedRowsAttr = table.Attribute(XName.Get("ExpandedRowCount", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (expandedRowsAttr != null) expandedRowsAttr.Remove();
			var expandedColumnsAttr = table.Attribute(XName.Get("ExpandedColumnCount", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (expandedColumnsAttr != null) expandedColumnsAttr.Remove();
			return table;
		}
		/// <summary>
		/// Drops any fixed Height and sets AutoFitHeight to 1, adding the attribute when it is
		/// absent.
		/// </summary>
		public static XElement SetAutoFitHeightAttribute(XElement row)
		{
			var heightAttr = row.Attribute(XName.Get("Height", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (heightAttr != null) heightAttr.Remove();
			var autoFitHeightAttr = row.Attribute(XName.Get("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (autoFitHeightAttr != null) autoFitHeightAttr.SetValue("1");
			else row.Add(new XAttribute(XName.Get("AutoFitHeight", "urn:schemas-microsoft-com:office:spreadsheet"), "1"));
			return row;
		}
		/// <summary>
		/// Removes the row's Index and every unprefixed xmlns attribute on the row and its
		/// descendants.
		/// </summary>
		public static XElement RemoveRowAttributes(XElement row)
		{
			var indexAttr = row.Attribute(XName.Get("Index", "urn:schemas-microsoft-com:office:spreadsheet"));
			if (indexAttr != null) indexAttr.Remove();
			var xmlnsAttr = row.DescendantsAndSelf().Attributes(XName.Get("xmlns"));
			xmlnsAttr?.Remove();
			return row;
		}
		/// <summary>
		/// A row whose first statement is an EmptyLineStatement always counts as having data;
		/// otherwise a Cell/Data text node must hold non-whitespace text.
		/// </summary>
		public static bool RowHasData(XElement element, OrlRow row)
		{
			var emptyLine = row.Statements.FirstOrDefault() is EmptyLineStatement;
			if (emptyLine) return true;
			return
				element.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"))
						.Elements(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"))
						.Nodes()
						.OfType<XText>()
						.Any(n => !string.IsNullOrWhiteSpace(n.Value));
		}

		/// <summary>
		/// Environment.NewLine sequences are removed from the serialized element, so it is written
		/// raw as a single line.
		/// </summary>
		public static void WriteRaw(XElement element, XmlWriter writer) => writer.WriteRaw(element.ToString().Replace(System.Environment.NewLine, string.Empty));
	}
}
