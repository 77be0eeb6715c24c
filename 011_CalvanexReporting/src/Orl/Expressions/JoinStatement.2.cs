/*
 * Joins expression values into a cell. The first expression is the separator and the rest are
 * joined with it, e.g. [", ", a, b] gives "a, b". With one expression or none the cell becomes
 * empty, and with exactly two the second expression's text is used alone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class JoinStatement : OrlStatement
    {
        public JoinStatement(IList<OrlExpression> expressions, XElement cell)
            : base(cell)
        {
            this.Expressions = expressions;
        }

        public IList<OrlExpression> Expressions { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            string val;

            if (this.Expressions.Count < 2)
            {
                val = string.Empty;
            }
            else if (this.Expressions.Count < 3)
            {
                val = Convert.ToString(this.Expressions.Last().Compile(ctx));
            }
            else
            {
                // The Select is lazy, so First and Skip(1) each enumerate it and compile
                // expressions as they go.
                var parts = this.Expressions.Select(e => Convert.ToString(e.Compile(ctx)));
                val = string.Join(parts.First(), parts.Skip(1));
            }

            SetNewValue(cell, val);
        }
    }
}
