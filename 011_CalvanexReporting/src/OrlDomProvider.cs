using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Orl.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting
{
	/// <summary>
	/// Wraps a parsed template with its first worksheet table and rows. Variables are the rows
	/// whose first statement is a variable declaration, computed once on first access.
	/// </summary>
	public class OrlDomProvider
	{
		private IList<OrlRow> _rows;
		private System.Lazy<IList<IVariableDeclaration>> _variables;
		/// <summary>
		/// Leaves rows and variables unset. Only CreateIsolatedDom uses this constructor, and it
		/// fills them in.
		/// </summary>
		private OrlDomProvider(XDocument doc)
		{
			this.Document = doc;
			this.Table = GetTable(doc);
		}

		public OrlDomProvider(XDocument doc, IList<OrlRow> rows) : this(doc)
		{
			this._rows = rows;
			_variables = new System.Lazy<IList<IVariableDeclaration>>(GetVariables);
		}

		private IList<IVariableDeclaration> GetVariables()
		{
			return Rows.Select(r => r.Statements.FirstOrDefault() as VariableDeclarationStatement).
				Where(s => s != null).Cast<IVariableDeclaration>().ToList();
		}

		private static XElement GetTable(XDocument doc)
		{
			// First() throws when the document has no Worksheet/Table in the spreadsheet
			// namespace. Only the first worksheet's table is used.
			return doc.Root.Elements(XName.Get("Worksheet", "urn:schemas-microsoft-com:office:spreadsheet")).
					Elements(XName.Get("Table", "urn:schemas-microsoft-com:office:spreadsheet")).First();
		}

		public XDocument Document { get; private set; }

		public XElement Table { get; private set; }

		public IList<OrlRow> Rows { get { return this._rows; } }

		public IList<IVariableDeclaration> Variables { get { return _variables.Value; } }

		/// <summary>
		/// DOM cloned from the original (preparsed) one.
		/// Clone can be created from the original each time we need to generate the report.
		/// And then we can make as much state changes as we want.
		/// </summary>
		public OrlDomProvider CreateIsolatedDom()
		{
			XDocument isolatedDoc = new XDocument(this.Document);
			// The document is deep-copied, but rows and the lazy variable list are shared. Changes
			// to them show up in every clone.
			return new OrlDomProvider(isolatedDoc) { _rows = _rows, _variables = _variables};
		}
	}
}
