/*
 * Holds a foreach header parsed from a template row: the collection expression, loop alias,
 * optional condition text and nesting Level. Its cell is the row's first spreadsheet Cell element,
 * and First throws if the row has none. Executing it only clears that cell; the iteration itself
 * is performed by ForeachStep.
 */
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    /// <summary>
    /// Used to start repeat parts of document
    /// </summary>
    public class ForeachStatement : OrlStatement
    {
        public ForeachStatement(XElement row, OrlExpression collection, string alias, string condition, int level)
            : base(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First())
        {
            Level = level;
            Row = row;
            this.Collection = collection;
            this.Condition = condition;
            this.Alias = alias;
        }

        public int Level { get; private set; }

        public XElement Row { get; private set; }

        public OrlExpression Collection { get; private set; }

        public string Alias { get; private set; }

        /// <summary>
        /// Raw condition text, prepared by ConditionUtil with Alias omitted so the alias's members
        /// become bare names.
        /// </summary>
        public string Condition { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }
    }

}
