/*
 * Repository base that keeps reading and deleting from OrmLiteRepository but refuses writes: Add
 * and Update always throw NotSupportedException.
 */
using ServiceStack.OrmLite;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public abstract class OrmLiteDeleteOnlyRepository<TEntity, TDto, TId> : OrmLiteRepository<TEntity, TDto, TId>
        where TDto : class, new()
    {
        protected OrmLiteDeleteOnlyRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        public override void Update(TEntity entity)
        {
            throw new NotSupportedException();
        }

        public override TId Add(TEntity entity)
        {
            throw new NotSupportedException();
        }
    }
}
