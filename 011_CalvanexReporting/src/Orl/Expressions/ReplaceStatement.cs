/*
 * Writes the result of a regular-expression replacement into a cell; the pattern, source text and
 * replacement are each given as an expression.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class ReplaceStatement : OrlStatement
    {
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
            string value = ExecuteString(ctx, cell);
            SetNewValue(cell, value);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            // The pattern is compiled on the first call and reused by later calls on the same
            // statement, so RegexExpression is evaluated once.
            _regex = _regex ?? new Regex(Convert.ToString(RegexExpression.Compile(ctx)));
            string source = Convert.ToString(SourceExpression.Compile(ctx));
            string replaceWith = Convert.ToString(ReplaceWithExpression.Compile(ctx));
            // The replacement accepts substitutions such as "$1"; for example, pattern "\s+",
            // source "a   b" and replacement " " give "a b".
            return _regex.Replace(source, replaceWith);
        }
    }
}
