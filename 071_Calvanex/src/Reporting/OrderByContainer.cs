/*
 * Builds an ordering key selector from a dotted property path, resolving the path with
 * PropertySpecification.ExpressionFromString when the object is converted to an expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  /// <summary>
  /// Выражение сортировки
  /// .OrderBy(q => q.PropertyName) пишется .OrderBy(new OrderByContainer("PropertyName"))
  /// </summary>
  public class OrderByContainer<TEntity, TResult> where TEntity : class, IEntity<int>
  {
    private string _propertyPath;

    public OrderByContainer(string propertyPath)
    {
      _propertyPath = propertyPath;
    }    

    /// <summary>
    /// "Customer.Name" becomes o =&gt; o.Customer.Name. The last property's type must be TResult,
    /// or a reference type assignable to it, because Expression.Lambda adds no conversion.
    /// </summary>
    public static implicit operator Expression<Func<TEntity, TResult>>(OrderByContainer<TEntity, TResult> orderBy)
    {
      PropertyInfo propertyInfo;
      var parameter = Expression.Parameter(typeof(TEntity), "o");
      var expression = PropertySpecification<TEntity>.ExpressionFromString(orderBy._propertyPath, parameter, out propertyInfo);
      return Expression.Lambda<Func<TEntity, TResult>>(expression, parameter);
    }
  }
}
