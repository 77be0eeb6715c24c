/*
 * Base for statements bound to a spreadsheet cell. Execute changes the cell in place,
 * ExecuteString returns its text, and SetNewValue and ClearValue are the shared ways to write it.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public abstract class OrlStatement
    {
        public abstract void Execute(ExecutionContext ctx, XElement cell);
        public abstract string ExecuteString(ExecutionContext ctx, XElement cell);

        public virtual XElement Cell { get; private set; }

        protected OrlStatement(XElement cell)
        {
            Cell = cell;
        }

        /// <summary>
        /// The cell must have a Data element in the SpreadsheetML namespace; without one, Nodes()
        /// is called on null and throws.
        /// </summary>
        protected virtual void SetNewValue(XElement cell, object value)
        {
            // When Data holds several text nodes, the first one takes the value; with none, the
            // cell is left unchanged.
            var dataNode =
                cell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"))
                    .Nodes()
                    .FirstOrDefault(n => n is XText);

            if (dataNode == null) return;
            var newValue = Convert.ToString(value);
            dataNode.ReplaceWith(new XText(newValue));
        }

        protected virtual void ClearValue(XElement cell)
        {
            // ToList takes a snapshot, so each child can be removed without disturbing the lazy
            // Elements() enumeration; text nodes directly under the cell are kept.
            foreach (var element in cell.Elements().ToList())
                element.Remove();
        }
    }
}
