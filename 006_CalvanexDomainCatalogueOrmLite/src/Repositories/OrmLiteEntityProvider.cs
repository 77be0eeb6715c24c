/*
 * Base for read-only providers that load OrmLite rows of type TDto and turn them into TEntity
 * through the subclass's MapEntity. GetAll and GetById each open their own connection from the
 * factory and dispose it before returning. Subclasses can override SelectAll and SelectById to
 * change which rows are read. A null factory is rejected in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Common;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public abstract class OrmLiteEntityProvider<TEntity, TDto, TId> : IEntityProvider<TEntity, TId>
        where TDto : class, new()
    {
        private IDbConnectionFactory _connectionFactory;

        protected IDbConnectionFactory ConnectionFactory
        {
            get { return _connectionFactory; }
        }

        protected OrmLiteEntityProvider(IDbConnectionFactory connectionFactory)
        {
            if (connectionFactory == null)
            {
                throw new InvalidOperationException("connectionFactory");
            }

            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Called once for each loaded row. GetById never passes null.
        /// </summary>
        protected abstract TEntity MapEntity(TDto dto);

        protected virtual TDto SelectById(IDbConnection db, TId id)
        {
            return db.GetById<TDto>(id);
        }

        protected virtual IEnumerable<TDto> SelectAll(IDbConnection db)
        {
            return db.Select<TDto>();
        }


        #region IEntityProvider<TEntity,TId> Members

        public virtual IEnumerable<TEntity> GetAll()
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                return SelectAll(db).Select(o => MapEntity(o));
            }
        }

        public virtual TEntity GetById(TId id)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = SelectById(db, id);
                // A missing row yields default(TEntity), which is null for reference types,
                // instead of an exception.
                return dto == null ? default(TEntity) : MapEntity(dto);
            }
        }

        #endregion
    }
}
