/*
 * Filters entities by comparing a DateTime property, reached through a dotted path, with a fixed
 * value using one of six operators.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public class DateTimeComparisonSpecification<TEntity> : PropertySpecification<TEntity>
    where TEntity : class, IEntity<int>
  {
    private DateTimeComparisonOperator _oper;
    private DateTime _value;

    /// <summary>
    /// The property at propertyPath must be of type DateTime. The expression factories below need
    /// both operands to have the same type, so a nullable DateTime property fails when Condition is
    /// built.
    /// </summary>
    public DateTimeComparisonSpecification(string propertyPath, DateTimeComparisonOperator oper, DateTime value) : base(propertyPath)
    {
      _oper = oper;
      _value = value;
    }

    protected override Expression MakeComparison(Expression propertyExpression)
    {
      var parameterExpression = Expression.Constant(_value);

      switch (_oper)
      {
        case DateTimeComparisonOperator.Equals:
          return Expression.Equal(propertyExpression, parameterExpression);
        case DateTimeComparisonOperator.NotEquals:
          return Expression.NotEqual(propertyExpression, parameterExpression);
        case DateTimeComparisonOperator.GreaterThan:
          return Expression.GreaterThan(propertyExpression, parameterExpression);
        case DateTimeComparisonOperator.GreaterThanOrEqual:
          return Expression.GreaterThanOrEqual(propertyExpression, parameterExpression);
        case DateTimeComparisonOperator.LessThan:
          return Expression.LessThan(propertyExpression, parameterExpression);
        case DateTimeComparisonOperator.LessThanOrEqual:
          return Expression.LessThanOrEqual(propertyExpression, parameterExpression);
        // Any operator value outside the six cases throws ArgumentException when Condition is
        // read.
        default:
          throw new ArgumentException();
      }
    }
  }
}
