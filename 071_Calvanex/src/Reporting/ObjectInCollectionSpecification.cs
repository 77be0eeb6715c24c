/*
 * Matches entities whose integer Id is among the Ids of a given set of entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Calvanex.Domain;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace Calvanex.Reporting
{
  public class ObjectInCollectionSpecification<TEntity> : Specification<TEntity>
    where TEntity : class, IEntity<int>
  {
    private IEnumerable<TEntity> _etalons;

    public ObjectInCollectionSpecification(IEnumerable<TEntity> etalons)
    {
      _etalons = etalons;
    }

    protected override Expression<Func<TEntity,bool>> Condition
    {
      get
      {
        // Ids are collected each time Condition is read, giving o => ids.Contains(o.Id). For
        // entities with Ids 3 and 7 this is [3, 7].Contains(o.Id), and an empty set matches
        // nothing.
        var ids = _etalons.Select(e => e.Id).ToList();
        var parameter = Expression.Parameter(typeof(TEntity), "o");
        return Expression.Lambda<Func<TEntity,bool>>(
          Expression.Call(Expression.Constant(ids), typeof(List<int>).GetMethod("Contains", new Type[] { typeof(int) }), Expression.Property(parameter, typeof(IEntity<int>).GetProperty("Id"))),
          parameter);
      }
    }
  }
}
