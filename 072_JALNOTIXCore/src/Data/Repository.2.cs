/*
 * Provides three layers of repository access. Extension methods accept nullable ids and predicate
 * deletes. An abstract base maps the untyped IRepository members onto typed ones and exposes a
 * LINQ provider's queryable. A static locator finds the repository for an entity type through the
 * module's repository factory. For the non-generic Of overloads, the id type is worked out and the
 * generic path is called through reflection.
 */
using System;
using System.Collections.Generic;
using JALNOTIX.Core.Data.Specifications;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data
{
    public static class RepositoryExtensions
    {
        public static void Delete<TEntity, TId>(this IRepository<TEntity, TId> repo, 
            Expression<Func<TEntity, bool>> expr) where TEntity : class, IEntity<TId> {
            // Each match goes through repo.Delete on its own, so a PermanentRepository
            // soft-deletes the matches and skips locked ones.
            foreach (var e in repo.Get(expr)) {
                repo.Delete(e);
            }
        }

        public static TEntity GetById<TEntity, TId>(this IRepository<TEntity, TId>  repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            // A null id gives null without touching the repository; a non-null id goes to the
            // normal lookup.
            return !id.HasValue ? default(TEntity) : repo.GetById(id.Value);
        }

        public static TEntity LoadById<TEntity, TId>(this IRepository<TEntity, TId> repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            return !id.HasValue ? default(TEntity) : repo.LoadById(id.Value);
        }

        public static void DeleteById<TEntity, TId>(this IRepository<TEntity, TId> repo, TId? id)
            where TEntity : class, IEntity<TId>
            where TId : struct
        {
            // A null id is a no-op.
            if (!id.HasValue) return;
            repo.DeleteById(id.Value);
        }
    }
    public abstract class Repository<TEntity, TId> :
        IRepository<TEntity, TId>
        where TEntity : class, IEntity<TId>
    {
        public abstract TEntity GetById(TId id);

        public abstract TEntity LoadById(TId id);

        public abstract void DeleteById(TId id);

        public abstract IEnumerable<TEntity> GetAll();

        public abstract IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr);

        public abstract void Save(TEntity entity);

        public abstract void Delete(TEntity entity);

        private readonly ILinqProvider _linqProvider;

        protected Repository(ILinqProvider linqProvider) {
            _linqProvider = linqProvider;
        }

        /// <summary>
        /// Each access asks the provider for a new queryable, so subclasses always start from an
        /// unfiltered query.
        /// </summary>
        protected IQueryable<TEntity> QueryContext {
            get { return _linqProvider.AsQueryable<TEntity>(); }
        }

        #region IRepository<TEntity,TId> implementation

        object IRepository<TId>.GetById(TId id)
        {
            return GetById(id);
        }

        object IRepository<TId>.LoadById(TId id)
        {
            return LoadById(id);
        }

        /// <summary>
        /// The untyped members cast ids and entities to TId and TEntity; a value of the wrong type
        /// throws InvalidCastException.
        /// </summary>
        object IRepository.GetById(Object id)
        {
            return GetById((TId)id);
        }

        object IRepository.LoadById(object id)
        {
            return LoadById((TId)id);
        }

        void IRepository.DeleteById(object id)
        {
            DeleteById((TId)id);
        }

        IEnumerable<object> IRepository.Get(Expression<Func<object, bool>> expr)
        {
            // The same body and parameters are wrapped in a lambda typed for TEntity. The
            // ProxySpecification then turns implicitly back into an expression for the typed Get.
            Expression<Func<TEntity, bool>> _expr = Expression.Lambda<Func<TEntity, bool>>(expr.Body, expr.Parameters);
            return Get(new ProxySpecification<TEntity>(_expr));
        }

        IEnumerable<object> IRepository.GetAll()
        {
            return GetAll();
        }

        void IRepository.Save(object entity)
        {
            Save((TEntity)entity);
        }

        void IRepository.Delete(object entity)
        {
            Delete((TEntity)entity);
        }

        #endregion

        #region Query implementation

        /// <summary>
        /// These members all forward to a new queryable from the LINQ provider, so each enumeration
        /// runs the query again.
        /// </summary>
        public System.Collections.Generic.IEnumerator<TEntity> GetEnumerator() {
            return (_linqProvider.AsQueryable<TEntity>()).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return (_linqProvider.AsQueryable<TEntity>()).GetEnumerator();
        }

        public Type ElementType {
            get { return typeof(TEntity); }
        }

        public Expression Expression {
            get { return (_linqProvider.AsQueryable<TEntity>()).Expression; }
        }

        public IQueryProvider Provider {
            get { return (_linqProvider.AsQueryable<TEntity>()).Provider; }
        }

        #endregion
    }

    public static class Repository
    {
        public static IRepository<TEntity, TId> Of<TEntity, TId>(IModule module) where TEntity : class, IEntity<TId>
        {
            // Returns null when the module has no repository factory.
            var fac = module.Database.RepositoryFactory;
            return fac != null ? fac.CreateFor<TEntity, TId>() : null;
        }

        public static IRepository<TEntity, TId> Of<TEntity, TId>() where TEntity : class, IEntity<TId>
        {
            // With no module given, the module that is currently executing is used.
            var module = PContext.ExecutingModule;
            return Of<TEntity, TId>(module);
        }
    
        public static IRepository<TEntity, int> Of<TEntity>() where TEntity : class, IEntity<int> 
        {
            return Of<TEntity, int>();
        }

        public static IRepository Of(Type entityType)
        {
            // The id type comes from the IEntity<> interface the entity implements, so an entity
            // implementing IEntity<Guid> gets a Guid-keyed repository. Types without that
            // interface fall back to int.
            var entityInterface = entityType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>));
            return Of(entityType, entityInterface != null ? entityInterface.GetGenericArguments()[0] : typeof(int));
        }

        static IRepository<TEntity, TId> GetRepository<TEntity, TId>() where TEntity : class, IEntity<TId>
        {
            return Of<TEntity, TId>();
        }

        public static IRepository Of(Type entityType, Type idType)
        {
            // GetMethod finds the method by name, and one method with this name avoids the
            // ambiguity the several Of overloads would cause. Type arguments that break the
            // constraints make MakeGenericMethod throw. Exceptions raised inside the call arrive
            // wrapped by Invoke.
            return (IRepository)typeof(Repository).GetMethod("GetRepository", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                                .MakeGenericMethod(new [] { entityType, idType })
                                .Invoke(null, null);
        }
    }
}
