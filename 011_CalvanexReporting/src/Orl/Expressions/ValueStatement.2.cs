/*
 * Writes the expression's value into the cell as text, with enum values first turned into their
 * display name by HtmlExtensions.EnumValueDisplayName.
 */
using System.Xml.Linq;
using Calvanex.Core.Mvc;
using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ValueStatement : OrlStatement
    {
        public ValueStatement(XElement cell, OrlExpression expression)
            : base(cell)
        {
            Value = expression;
        }

        public OrlExpression Value { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            var val = Value.Compile(ctx);
            if (val != null && typeof(Enum).IsAssignableFrom(val.GetType()))
                val = HtmlExtensions.EnumValueDisplayName(val);

            SetNewValue(cell, val);
        }

        public override string ToString()
        {
            return string.Format("[Value of {0}]", Value);
        }
    }
}
