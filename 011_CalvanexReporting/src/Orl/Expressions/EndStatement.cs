/*
 * Marks the end of a block at the given Level. Executing it removes every child element of its
 * cell, and it produces no text.
 */
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class EndStatement : OrlStatement
    {
        public EndStatement(XElement cell, int level) : base(cell)
        {
            Level = level;
        }

        public int Level { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell) => null;

        public override string ToString() => "[End]";
    }
}
