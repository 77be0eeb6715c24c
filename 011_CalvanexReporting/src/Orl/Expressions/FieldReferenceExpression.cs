/*
 * Reads a value through an iterator. Compile takes the current item for Alias from the context's
 * iterators and follows FieldName as a dotted path: plain segments read public properties, and
 * segments ending in "()" call a one-parameter method found by GetMethod. Any null along the path
 * returns null.
 */
using System;
using System.Linq;
using System.Reflection;
using JALNOTIX.Core;

namespace Calvanex.Reporting.Orl.Expressions
{
    public class FieldReferenceExpression : OrlExpression
    {
        public FieldReferenceExpression(string alias, string fieldName)
        {
            Alias = alias;
            FieldName = fieldName;
        }

        public string Alias { get; private set; }

        public string FieldName { get; private set; }

        public override object Compile(ExecutionContext context)
        {
            object item;
            // A missing iterator and one whose current item is null both throw.
            if (!context.Iterators.TryGetValue(Alias, out item) || item == null)
                throw new InvalidOperationException("Undeclared iterator " + Alias);
            string[] parts = FieldName.Split('.');
            foreach (string part in parts)
            {
                if (part.EndsWith("()"))
                {
                    var method = GetMethod(item, part.Substring(0, part.Length - 2));
                    if (method == null)
                        throw new InvalidOperationException("Undeclared method " + part);
                    // The current item is passed as the single argument, and also as the target
                    // when the method is an instance method.
                    item = method.Invoke(method.IsStatic ? null : item, new[] { item });
                    if (item == null) return null;
                }
                else {
                    var property = item.GetType().GetProperty(part, Types.PublicInstanceProperty);
                    if (property == null)
                        throw new InvalidOperationException("Undeclared property " + part);
                    item = property.GetValue(item, null);
                    if (item == null) return null;
                }
            }
            return item;
        }

        public override string ToString() {
            return $"[FieldReference: {Alias}.{FieldName}]";
        }

        /// <summary>
        /// Public instance methods of the item's type, inherited ones included, are tried first.
        /// For a generic type without a match, a one-parameter static Enumerable method closed over
        /// object is tried, so "Items.First()" on a list of reference items calls
        /// Enumerable.First&lt;object&gt;. A non-generic type with no match returns null, and
        /// Compile then throws.
        /// </summary>
        private static MethodInfo GetMethod(object obj, string name)
        {
            MethodInfo method = null;
            Type type = obj.GetType();

            method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1);
            if (method != null) return method;

            if (!type.IsGenericType) return method;

            var genericMethod = typeof(System.Linq.Enumerable).GetMethods(BindingFlags.Static | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1);

            method = genericMethod?.MakeGenericMethod(new Type[] { typeof(object) });

            return method;
        }
    }
}
