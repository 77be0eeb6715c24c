/*
 * Reads a variable, optionally through a dotted property path: for "emp.Name" the value of "emp"
 * is taken from the context's variables, and "Name" is resolved by ConditionUtil.ResolveFields.
 */
using System;
using System.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class VariableReferenceExpression : OrlExpression
    {
        public VariableReferenceExpression(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            string[] parts = Name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            object value;
            // An undeclared variable throws; a declared one holding null yields null.
            if (!context.Variables.TryGetValue(parts[0], out value))
                throw new InvalidOperationException("Undeclared variable " + Name);
            return ConditionUtil.ResolveFields(value, parts.Skip(1).ToArray());
        }
    }
}
