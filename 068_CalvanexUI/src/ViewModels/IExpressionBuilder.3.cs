/*
 * Defines the contract for objects that produce a sort or group key lambda. It also adds a
 * fallback builder that makes that lambda by reflection from a public instance property whose name
 * equals the column string.
 */
using System;
using System.Linq.Expressions;
using JALNOTIX.Core.Data;

namespace Calvanex.UI.ViewModels
{
    public interface IExpressionBuilder
    {
        LambdaExpression Build();
    }

    public class DefaultHandler<T> : IExpressionBuilder
    {
        private string _column;

        public DefaultHandler(string column)
        {
            _column = column;
        }

        public LambdaExpression Build()
        {
            var property = typeof (T).GetProperty(_column,
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
            // A column with no matching property yields null, and ApplySorting and the grouping
            // code then skip that step.
            if (property == null)
                return null;

            var input = typeof(Func<,>).MakeGenericType(typeof(T), property.PropertyType);
            var parameter = Expression.Parameter(typeof (T), "o");
            var output = Expression.Property(parameter, property);
            // For example, T = Employee with column "Name" gives o => o.Name, typed Func<Employee,
            // String>.
            return Expression.Lambda(input, output, parameter);
        }
    }
}
