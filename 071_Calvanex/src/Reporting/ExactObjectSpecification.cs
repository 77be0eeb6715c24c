/*
 * Matches the single entity whose integer Id equals the Id of a given entity.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public class ExactObjectSpecification<TEntity> : Specification<TEntity>
    where TEntity : class, IEntity<int>
  {
    private TEntity _etalon;

    public ExactObjectSpecification(TEntity etalon)
    {
      _etalon = etalon;
    }

    protected override Expression<Func<TEntity, bool>> Condition
    {
      get
      {
        // The Id is read each time Condition is evaluated rather than at construction, so an Id
        // assigned after the specification was created is still used; the Id member is taken from
        // IEntity<int>.
        var id = _etalon.Id;
        var parameter = Expression.Parameter(typeof(TEntity), "o");
        return Expression.Lambda<Func<TEntity, bool>>(
          Expression.Equal(
            Expression.Property(parameter, typeof(IEntity<int>).GetProperty("Id")),
            Expression.Constant(id, typeof(int))), parameter);
      }
    }
  }
}
