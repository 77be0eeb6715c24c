/*
 * A loop statement for a template row that adds a Condition string to the collection, alias, level
 * and mode held by ForeachStatementBase. ToForeachStatement returns the instance itself.
 */
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ForeachStatement : ForeachStatementBase
    {
        public ForeachStatement(XElement row, OrlExpression collection, string alias, string condition, int level, string mode) :
            base(row, collection, alias, level, mode)
        {
            Condition = condition;
        }

        public string Condition { get; }

        public override ForeachStatement ToForeachStatement() => this;

        public override string ToString() => $"[Foreach {Alias} in {Collection} Where {Condition}]";
    }
}
