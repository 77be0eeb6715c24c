/*
 * Writes the expression's value into the cell as a short date string in the current culture.
 * Convert.ToDateTime turns null into DateTime.MinValue and throws on values it cannot convert.
 */
using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class DateStatement : OrlStatement
    {
        public DateStatement(XElement cell, OrlExpression expression)
            : base(cell)
        {
            this.Value = expression;
        }

        public OrlExpression Value { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            var val = Convert.ToDateTime(Value.Compile(ctx));
            SetNewValue(cell, val.ToShortDateString());
        }

        public override string ToString()
        {
            return string.Format("[Date of {0}]", Value);
        }
    }
}
