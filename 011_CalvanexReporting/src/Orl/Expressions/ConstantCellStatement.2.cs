/*
 * Statement for a cell that keeps its template content: Execute does nothing, so the cell is
 * emitted exactly as written.
 */
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ConstantCellStatement : OrlStatement
    {
        public ConstantCellStatement(XElement cell) : base(cell)
        {
        }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
        }

        public override string ToString()
        {
            return string.Format("[ConstantCell]");
        }
    }
}
