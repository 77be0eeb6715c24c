/*
 * Writes a regex replacement into the cell: the pattern, source and replacement are expressions
 * compiled against the context, and the result of Regex.Replace on the source becomes the cell
 * text.
 */
using System;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ReplaceStatement : OrlStatement
    {
        /// <summary>
        /// Built on first Execute and reused for every later row.
        /// </summary>
        private Regex _regex;

        public ReplaceStatement(OrlExpression regexExpression, OrlExpression sourceExpression, OrlExpression replaceWithExpression, XElement cell)
            : base(cell)
        {
            RegexExpression = regexExpression;
            SourceExpression = sourceExpression;
            ReplaceWithExpression = replaceWithExpression;
        }

        public OrlExpression RegexExpression { get; private set; }

        public OrlExpression SourceExpression { get; private set; }

        public OrlExpression ReplaceWithExpression { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            // The pattern is compiled only once, so later changes in RegexExpression's value are
            // not picked up.
            if (_regex == null)
            {
                string regex = Convert.ToString(RegexExpression.Compile(ctx));
                _regex = new Regex(regex);
            }

            string source = Convert.ToString(SourceExpression.Compile(ctx));
            string replaceWith = Convert.ToString(ReplaceWithExpression.Compile(ctx));

            // Replacement text uses .NET substitution syntax, so "$1" inserts the first captured
            // group.
            string result = _regex.Replace(source, replaceWith);

            SetNewValue(cell, result);
        }
    }
}
