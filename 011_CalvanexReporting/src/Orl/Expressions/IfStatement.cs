/*
 * Writes one of two expression values into a cell, depending on a condition evaluated with Dynamic
 * LINQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class IfStatement : OrlStatement
    {
        public IfStatement(XElement cell, string condition, OrlExpression positive, OrlExpression negative)
            : base(cell)
        {
            Condition = condition;
            Positive = positive;
            Negative = negative;
        }

        public string Condition { get; private set; }

        public OrlExpression Positive { get; private set; }

        public OrlExpression Negative { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            string value = ExecuteString(ctx, cell);

            SetNewValue(cell, value);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell)
        {
            var args = new List<object>();
            // For example, "@count > 0" with count 3 becomes "@0 > 0", and args holds 3.
            var preparationCondition = ConditionUtil.PrepareCondition(ctx, Condition, null, args);

            // A NullValue in args marks a null variable reference; the cell then gets empty text
            // and neither branch is compiled.
            if (args.OfType<NullValue>().Any())
            {
                return null;
            }

            // The placeholders "@0", "@1" bind to args in order, and the lambda's object parameter
            // receives null.
            var compiledLabmdaWithParameters = DynamicExpression.ParseLambda<object, bool>(preparationCondition, args.ToArray());
            var comiledLambdaWithoutParameters = compiledLabmdaWithParameters.Compile();
            var evaluateResult = comiledLambdaWithoutParameters(null);

            // Only the chosen branch is compiled.
            object value = evaluateResult ? Positive.Compile(ctx) : Negative.Compile(ctx);
            return Convert.ToString(value);
        }
    }
}
