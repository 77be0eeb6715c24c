/*
 * Marks the end of a repeated block: ForeachExecutionStrategy closes the innermost open foreach
 * when this Level matches its Level, and Execute empties the cell so the marker never reaches the
 * output.
 */
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    /// <summary>
    /// Used to end repeat parts of document
    /// </summary>
    public class EndStatement : OrlStatement
    {
        public EndStatement(XElement cell, int level)
            : base(cell)
        {
            Level = level;
        }

        /// <summary>
        /// Compared with ForeachStatement.Level to find which foreach this closes.
        /// </summary>
        public int Level { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }

        public override string ToString()
        {
            return string.Format("[End]");
        }
    }
}
