using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ConstantCellStatement : OrlStatement
    {
        public ConstantCellStatement(XElement cell)
            : base(cell)
        {
        }

        /// <summary>
        /// Nothing to compute; the cell is kept as it is in the template.
        /// </summary>
        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            //do nothing
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            // Returns null when there is no Data element or no text node; with several text nodes
            // the first one is used. The text comes back in XML form, with & and < escaped.
            return cell.Element(XName.Get("Data", "urn:schemas-microsoft-com:office:spreadsheet"))?.Nodes()
                .FirstOrDefault(n => n is XText)?.ToString();
        }

        public override string ToString() => $"[ConstantCell]";
    }
}
