/*
 * Reads a user variable by dotted name: the first segment is looked up in the context's Variables
 * and the rest is resolved as a property path by ConditionUtil.ResolveFields.
 */
using System;
using System.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class VariableReferenceExpression : OrlExpression
    {
        public VariableReferenceExpression(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            // Empty segments are dropped, so "Period..Start" reads the same as "Period.Start".
            var chunks = this.Name.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            object variable;
            if (!context.Variables.TryGetValue(chunks[0], out variable))
                throw new InvalidOperationException("Undeclared variable " + Name);

            return ConditionUtil.ResolveFields(variable, chunks.Skip(1).ToArray());
        }
    }
}
