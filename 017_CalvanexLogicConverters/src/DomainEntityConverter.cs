using System;
using AutoMapper;
using JALNOTIX.Core.Data;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Converts a data contract to a new domain entity through the AutoMapper maps registered for the
    /// pair; with ForceSaveToRepository the entity is saved as a new one (its id comes from the
    /// contract) in the current unit of work.
    /// </summary>
    public abstract class DomainEntityConverter<TSource, TEntity, TId> : IConverter<TSource, TEntity>
        where TEntity : class, IEntity<TId>
    {
        protected DomainEntityConverter(IRepositoryFactory repositoryFactory)
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException("repositoryFactory");

            RepositoryFactory = repositoryFactory;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        protected virtual bool ForceSaveToRepository
        {
            get { return false; }
        }

        protected virtual TEntity CreateNewEntity(TSource source)
        {
            return Mapper.Map<TSource, TEntity>(source);
        }

        public virtual TEntity Convert(TSource source)
        {
            TEntity entity = CreateNewEntity(source);
            if (ForceSaveToRepository && entity != null)
                RepositoryFactory.CreateFor<TEntity, TId>().Save(entity, true);

            return entity;
        }
    }
}
