/*
 * Base for template expressions. Compile evaluates against the execution context, and
 * CompileDisplay by default compiles with a null context.
 */
using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public abstract class OrlExpression
    {
        public abstract object Compile(ExecutionContext context);

        public OrlExpression()
        {
        }

        public virtual string CompileDisplay()
        {
            return Convert.ToString(Compile(null));
        }
    }
}
