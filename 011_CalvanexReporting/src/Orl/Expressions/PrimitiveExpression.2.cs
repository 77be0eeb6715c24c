/*
 * Literal value: Compile returns it unchanged whatever the context, and ToString shows type then
 * value, e.g. "[Primitive: (Int32) 5]".
 */
namespace Calvanex.Reporting.Orl.Expressions
{
    public class PrimitiveExpression : OrlExpression
    {
        public PrimitiveExpression(object value)
        {
            this.Value = value;
        }

        public object Value { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            return Value;
        }

        public override string ToString()
        {
            return string.Format("[Primitive: ({1}) {0}]", Value, Value != null ? Value.GetType().Name : "null");
        }
    }
}
