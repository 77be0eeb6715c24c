/*
 * Carries a model Type for the template. Executing it removes every child element of its cell, and
 * it produces no text.
 */
using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class TransformModelStatement : OrlStatement
    {
        public TransformModelStatement(XElement cell, Type type) : base(cell)
        {
            Type = type;
        }

        public Type Type { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            ClearValue(cell);
        }

        public override string ExecuteString(ExecutionContext ctx, XElement cell) => null;

        public override string ToString() => $"[TransformModel({Type})]";
    }
}
