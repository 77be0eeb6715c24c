/*
 * Pairs a template row with the statements parsed for its cells. The statements are materialized
 * on first access, so parsing, and its changes to the shared parsing context, happen lazily.
 * ApplyStatements renders a fresh copy of the row.
 */
using Calvanex.Reporting.Orl.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl
{
    public class OrlRow
    {
        private Lazy<IList<OrlStatement>> _statements;

        public OrlRow(XElement row, IEnumerable<OrlStatement> statements) {
            Row = row;
            _statements = new Lazy<IList<OrlStatement>>(() => statements.ToList());
        }

        /// <summary>
        /// True when the row's first statement is a foreach.
        /// </summary>
        public bool IsForeachRow {
            get {
                var foreachStatement = Statements.FirstOrDefault() as ForeachStatement;
                return foreachStatement != null;
            }
        }

        public XElement ApplyStatements(ExecutionContext ctx) {
            var row = new XElement(Row);
            var cells = row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet"));
            int index = 0;
            // Statements are matched to cells by position, so a row copy must not have more cells
            // than statements.
            foreach (var cell in cells) {
                Statements[index++].Execute(ctx, cell);
            }
            return row;
        }

        public XElement Row { get; private set; }
        public IList<OrlStatement> Statements {
            get {
                return _statements.Value;
            }
        }
    }
}
