/*
 * Wraps a fixed value that Compile returns unchanged, ignoring the context, which may be null;
 * ToString shows the runtime type name or "null".
 */
namespace Calvanex.Reporting.Orl.Expressions
{
    public class PrimitiveExpression : OrlExpression
    {
        public PrimitiveExpression(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            return Value;
        }

        public override string ToString() 
            => $"[Primitive: ({Value?.GetType().Name ?? "null"}) {Value}]";        
    }
}
