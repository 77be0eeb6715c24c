/*
 * Reads a property path from a loop element: the alias is looked up in the context's current
 * iterator scope and each dotted segment of FieldName is read by reflection in turn.
 */
using System;
using System.Reflection;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class FieldReferenceExpression : OrlExpression
    {
        public FieldReferenceExpression(string alias, string fieldName)
        {
            this.Alias = alias;
            this.FieldName = fieldName;
        }

        public string Alias { get; private set; }

        public string FieldName { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            object iterator;
            // An alias that is still null, as it is before ForeachStep assigns the first element,
            // throws just like a missing one.
            if (!context.Iterators.TryGetValue(Alias, out iterator) || iterator == null)
                throw new InvalidOperationException("Undeclared iterator " + Alias);

            // Example: FieldName "Team.Name" reads the iterator's Team, then that object's Name.
            var chunks = FieldName.Split('.');

            foreach (var c in chunks)
            {
                var prop = iterator.GetType().GetProperty(c, JALNOTIX.Core.Types.PublicInstanceProperty);
                if (prop == null)
                    throw new InvalidOperationException("Undeclared property " + c);

                iterator = prop.GetValue(iterator, null);
                // A null midway returns null instead of failing on the next segment.
                if (iterator == null)
                    return null;
            }

            return iterator;
        }

        public override string ToString()
        {
            return string.Format("[FieldReference: {0}.{1}]", Alias, FieldName);
        }
    }
}
