/*
 * Base for filters on a property reached through a dotted path. Condition builds the path
 * expression, lets a subclass adjust it in ModifyExpression, then wraps the subclass's
 * MakeComparison result in a lambda over o.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public abstract class PropertySpecification<TEntity> : Specification<TEntity>
    where TEntity : class, IEntity<int>
  {
    /// <summary>
    /// Property path. Dot separated, e.g. prop1.prop2.prop3
    /// </summary>
    private string _propertyPath;

    protected abstract Expression MakeComparison(Expression propertyExpression);

    public PropertySpecification(string propertyPath)
    {
      _propertyPath = propertyPath;
    }

    /// <summary>
    /// Walks the path one segment at a time: "Customer.Address.City" gives o.Customer.Address.City,
    /// and propertyInfo ends as City's PropertyInfo on the Address type, which callers use to
    /// inspect the final type.
    /// </summary>
    public static Expression ExpressionFromString(string propertyPath, ParameterExpression parameter, out PropertyInfo propertyInfo)
    {
      Expression resultExpression = null;
      var parts = propertyPath.Split('.');
      propertyInfo = typeof(TEntity).GetProperty(parts.First(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
      resultExpression = Expression.Property(parameter, parts.First());
      foreach (var part in parts.Skip(1))
      {
        resultExpression = Expression.Property(resultExpression, part);
        propertyInfo = propertyInfo.PropertyType.GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
      }
      return resultExpression;
    }

    protected virtual Expression MakeExpression(ParameterExpression parameter)
    {
      PropertyInfo propertyInfo;
      var expression = ExpressionFromString(_propertyPath, parameter, out propertyInfo);
      return ModifyExpression(propertyInfo, expression);
    }

    /// <summary>
    /// Hook for subclasses; the default leaves the path expression unchanged.
    /// </summary>
    protected virtual Expression ModifyExpression(PropertyInfo propertyInfo, Expression expression)
    {
      return expression;
    }

    /// <summary>
    /// The expression tree is rebuilt on every read of Condition.
    /// </summary>
    protected override Expression<Func<TEntity, bool>> Condition
    {
      get {
        var parameter = Expression.Parameter(typeof(TEntity), "o");
        var expression = MakeExpression(parameter);

        return Expression.Lambda<Func<TEntity,bool>>(
          MakeComparison(expression), parameter);
      }
    }
  }
}
