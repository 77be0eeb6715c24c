/*
 * Chooses one of two expressions for a cell based on a condition. The condition text is first
 * rewritten by ConditionUtil into a Dynamic LINQ expression with positional parameters, then
 * compiled and evaluated, and the chosen expression's value is written into the cell.
 */
using Calvanex.Core.Mvc;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq.Dynamic;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class IfStatement : OrlStatement
    {
        public IfStatement(XElement cell, string condition, OrlExpression positive, OrlExpression negative)
            : base(cell)
        {
            this.Condition = condition;
            this.Positive = positive;
            this.Negative = negative;
        }

        public string Condition { get; private set; }

        public OrlExpression Positive { get; private set; }

        public OrlExpression Negative { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            var filterArgs = new List<object>();
            var cond = ConditionUtil.PrepareCondition(ctx, this.Condition, null, filterArgs);

            // A NullValue marker means a referenced variable is null, so the cell is set to empty
            // text without evaluating anything.
            if (filterArgs.OfType<NullValue>().Any())
            {
                SetNewValue(cell, null);
            }
            else
            {
                // The lambda's object parameter is never referenced, since every reference became
                // a positional argument, so null is passed to call it.
                var predicate = DynamicExpression.ParseLambda<object, bool>(cond, filterArgs.ToArray()).Compile();
                var value = predicate(null) ? Positive.Compile(ctx) : Negative.Compile(ctx);

                SetNewValue(cell, value);
            }
        }
    }
}
