/*
 * Compiles to the stored System.Type object itself, ignoring the context, so a template can pass a
 * type as a value.
 */
using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class TypeReferenceExpression : OrlExpression
    {
        public TypeReferenceExpression(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            return Type;
        }
    }
}
