/*
 * Represents a statement that holds a target type. Executing it only clears the cell's value, and
 * ToString shows the type in brackets.
 */
using System;
using Calvanex.Reporting.Orl.Expressions;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class TransformModelStatement : OrlStatement
    {
        public TransformModelStatement(XElement cell, Type type)
            : base(cell)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }

        public override void Execute(ExecutionContext ctx, XElement cell)
        {
            // Execution does not read Type, so the cell is simply emptied.
            this.ClearValue(cell);
        }

        public override string ToString()
        {
            return string.Format("[TransformModel({0})]", this.Type);
        }
    }
}
