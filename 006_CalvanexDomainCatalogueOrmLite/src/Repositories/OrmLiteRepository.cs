/*
 * Base for repositories that delete rows by id through OrmLite and log each deletion to a logger
 * named after the DTO type. Adding and updating are left to subclasses.
 */
using Calvanex.Domain.Common;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;
using System.Data;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    using log4net;

    public abstract class OrmLiteRepository<TEntity, TDto, TId> : OrmLiteEntityProvider<TEntity, TDto, TId>, Common.IRepository<TEntity, TId>
        where TDto : class, new()
    {
        protected readonly ILog _log;

        protected OrmLiteRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
            // Any failure while creating the logger is swallowed and leaves _log null. For a DTO
            // named BranchDto, the logger name is Repositories, the platform directory separator,
            // then BranchDtoRepository.
            try
            {
                _log = Log.CreateLogger("Repositories"
                    + System.IO.Path.DirectorySeparatorChar + typeof(TDto).Name + "Repository", "ALL");
            }
            catch
            {

            }
        }

        public abstract void Update(TEntity entity);

        public abstract TId Add(TEntity entity);

        protected virtual void DeleteById(IDbConnection db, TId id)
        {
            _log.TryLogOperation(id, RepositoryAction.Delete);
            db.DeleteById<TDto>(id);
        }

        /// <summary>
        /// Opens its own connection for each call; subclasses that already hold a connection call
        /// the protected overload instead.
        /// </summary>
        public virtual void DeleteById(TId id)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                DeleteById(db, id);
            }
        }
    }
}
