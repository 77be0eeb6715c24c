/*
 * Fills a cell with string.Format output: the first expression's value is the format string and
 * the remaining values are its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
            string value = ExecuteString(ctx, cell);
            SetNewValue(cell, value);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            string value;
            // A lone format expression with no arguments also gives an empty string.
            if (Expressions.Count < 2)
            {
                value = string.Empty;
            }
            else
            {
                var parts = Expressions.Select(e => e.Compile(ctx));
                // For example, "{0} of {1}" with 3 and 10 gives "3 of 10"; too few arguments for
                // the placeholders make string.Format throw.
                value = string.Format(Convert.ToString(parts.First()), parts.Skip(1).ToArray());
            }
            return value;
        }
    }
}
