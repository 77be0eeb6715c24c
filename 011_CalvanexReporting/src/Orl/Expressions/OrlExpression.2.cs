/*
 * Base for evaluable template parts: Compile yields a value within a context, and CompileDisplay
 * gives text, by default compiling with a null context.
 */
using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public abstract class OrlExpression
    {
        public abstract object Compile(ExecutionContext context);

        public OrlExpression()
        { }

        public virtual string CompileDisplay()
        {
            return Convert.ToString(Compile(null));
        }
    }
}
