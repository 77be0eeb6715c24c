/*
 * Joins expression values into a cell: the first expression's value is the separator and the
 * others are the parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class JoinStatement : OrlStatement
    {
        public JoinStatement(IList<OrlExpression> expressions, XElement cell) : base(cell)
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
            // With one expression the result is empty; with two it is the second value alone, and
            // the separator is never compiled.
            if (Expressions.Count < 2)
            {
                value = string.Empty;
            }
            else if (Expressions.Count < 3)
            {
                value = Convert.ToString(Expressions.Last().Compile(ctx));
            }
            else
            {
                var parts = Expressions.Select(e => Convert.ToString(e.Compile(ctx)));
                // For example, "/", "a", "b" gives "a/b", and a null value appears as empty text.
                value = string.Join(parts.First(), parts.Skip(1));
            }
            return value;
        }
    }
}
