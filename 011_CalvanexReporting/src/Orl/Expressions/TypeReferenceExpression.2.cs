/*
 * Compiles to a Type; ForeachStep treats it as a request to query Repository.Of for that type
 * rather than enumerating a value.
 */
using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class TypeReferenceExpression : OrlExpression
    {
        public TypeReferenceExpression(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            return Type;
        }
    }
}
