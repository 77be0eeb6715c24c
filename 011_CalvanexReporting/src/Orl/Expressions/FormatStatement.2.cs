/*
 * Formats a cell's value by compiling each expression and using the first result as a composite
 * format string for the remaining results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Reporting.Orl.Expressions;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class FormatStatement : OrlStatement
    {
        public FormatStatement(IList<OrlExpression> expressions, XElement cell)
            : base(cell)
        {
            Expressions = expressions;
        }

        public IList<OrlExpression> Expressions { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            string value;
            // With fewer than two expressions the cell is set to an empty string.
            if (Expressions.Count < 2)
            {
                value = string.Empty;
            }
            else
            {
                var values = Expressions.Select(e => e.Compile(ctx));
                // For example, expressions compiling to "{0}-{1}", 3 and 7 give "3-7".
                value = string.Format(Convert.ToString(values.First()), values.Skip(1).ToArray());
            }
            SetNewValue(cell, value);
        }
    }
}
