using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using JALNOTIX.Core.Data;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Converts a source object to a stored entity that is shared by key: within one converter
    /// (one conversion context) each key is looked up once; the entity is taken from the repository
    /// by the search filter, or created when none is stored. New entities are saved through the
    /// cascades of the entity that refers to them.
    /// </summary>
    public abstract class CachedEntityConverter<TSource, TKey, TEntity, TId> : IConverter<TSource, TEntity>
        where TEntity : class, IEntity<TId>
    {
        private readonly IDictionary<TKey, TEntity> _cache = new Dictionary<TKey, TEntity>();

        protected CachedEntityConverter(IRepositoryFactory repositoryFactory)
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException("repositoryFactory");

            RepositoryFactory = repositoryFactory;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        public abstract TKey ExtractKey(TSource source);

        protected abstract Expression<Func<TEntity, bool>> GetEntitySearchFilter(TSource source);

        protected abstract TEntity CreateNewEntity(TSource source);

        public virtual TEntity Convert(TSource source)
        {
            TKey key = ExtractKey(source);
            TEntity entity;
            if (key != null && _cache.TryGetValue(key, out entity))
                return entity;

            entity = RepositoryFactory.CreateFor<TEntity, TId>().Where(GetEntitySearchFilter(source)).FirstOrDefault()
                     ?? CreateNewEntity(source);

            if (key != null)
                _cache[key] = entity;

            return entity;
        }
    }
}
