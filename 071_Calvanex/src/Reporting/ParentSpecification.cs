/*
 * Matches entities whose parent reference, named by a property of TEntity, points to a given
 * parent by integer Id.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public class ParentSpecification<TEntity, TParent> : Specification<TEntity>
    where TEntity : class, IEntity<int>
    where TParent : class, IEntity<int>
  {
    private TParent _parent;
    private PropertyInfo _parentProperty;

    public ParentSpecification(TParent parent, string parentPropertyName)
    {
      _parent = parent;
      // Resolved once here; the name must be a public instance property of TEntity whose type has
      // an int Id. Condition then builds o => o.Parent.Id == parent.Id, using the parent's Id at
      // that moment.
      _parentProperty = typeof(TEntity).GetProperty(parentPropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
    }

    protected override Expression<Func<TEntity, bool>> Condition
    {
      get
      {
        var parameter = Expression.Parameter(typeof(TEntity), "o");
        return Expression.Lambda<Func<TEntity,bool>>(
          Expression.Equal(Expression.Property(Expression.Property(parameter, _parentProperty), "Id"), Expression.Constant(_parent.Id, typeof(int))), parameter);
      }
    }

  }
}
