/*
 * Filters entities by a string comparison on a property path: equality, starts-with or contains.
 * When the path ends at a non-string type that has a Name property, the comparison runs against
 * that Name instead.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public class StringComparisonSpecification<TEntity> : PropertySpecification<TEntity>
    where TEntity : class, IEntity<int>
  {
    private StringComparisonOperator _oper;
    private object _value;

    public StringComparisonSpecification(string propertyPath, StringComparisonOperator oper, object value) : base(propertyPath)
    {
      // Non-string values can only be tested for equality, so any other operator is replaced by
      // Equals; a value of 5 with StartsWith becomes o.Prop == 5.
      _oper = (value is string) ? oper : StringComparisonOperator.Equals;
      _value = value;
    }

    protected override Expression ModifyExpression(PropertyInfo propertyInfo, Expression expression)
    {
      if (!propertyInfo.PropertyType.Equals(typeof(string)))
      {
        var nameProperty = propertyInfo.PropertyType.GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
        // For example, a path "Customer" to a type with a Name property becomes o.Customer.Name;
        // without a Name property the path is left as it is.
        if (nameProperty != null) return Expression.Property(expression, nameProperty);
      }
      return base.ModifyExpression(propertyInfo, expression);
    }

    protected override Expression MakeComparison(Expression propertyExpression)
    {
      // The constant takes the value's runtime type, so for Equals it must match the type of the
      // compared property.
      var parameterExpression = Expression.Constant(_value);

      switch (_oper)
      {
        case StringComparisonOperator.Equals:
          return Expression.Equal(propertyExpression, parameterExpression);
        case StringComparisonOperator.StartsWith:
          var startsWithMethod = typeof(string).GetMethod("StartsWith", new Type[] { typeof(string)});
          return Expression.Call(propertyExpression, startsWithMethod, parameterExpression);
        case StringComparisonOperator.Contains:
          var containsMethod = typeof(string).GetMethod("Contains");
          return Expression.Call(propertyExpression, containsMethod, parameterExpression);
        default:
          throw new ArgumentException();
      }
    }
  }
}
