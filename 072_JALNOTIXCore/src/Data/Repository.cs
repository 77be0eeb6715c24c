/*
 * Repository<TEntity, TId> leaves data access to subclasses. It forwards the untyped
 * IRepository<TId> and IRepository members to the typed ones by casting ids and entities, and it
 * exposes the LINQ provider's queryable through IQueryable-shaped members. The static Repository
 * class locates the repository for an entity through a module's repository factory, with
 * PContext.ExecutingModule as the default. For a runtime Type it reads the id type from the
 * entity's single IEntity<> interface and calls the generic path through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core.Data
{
    public abstract class Repository<TEntity, TId> : IRepository<TEntity, TId>, IRepository<TId>, IRepository where TEntity : class, IEntity<TId>
    {
        /// <summary>
        /// Source of queryables. Each member below asks it for a new queryable on every access.
        /// </summary>
        private readonly ILinqProvider _linqProvider;

        public abstract TEntity GetById(TId id);

        public abstract TEntity LoadById(TId id);

        /// <summary>
        /// Without flushing
        /// </summary>
        /// <param name="id"></param>
        public abstract void DeleteById(TId id);

        public abstract IEnumerable<TEntity> GetAll();

        /// <summary>
        /// Gives subclasses a fresh queryable over TEntity for building their own queries.
        /// </summary>
        protected IQueryable<TEntity> QueryContext { get { return _linqProvider.AsQueryable<TEntity>(); } }

        public abstract IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> expr);

        public abstract void Save(TEntity entity, bool forceSave, bool flush = false);

        /// <summary>
        /// A plain save is neither forced nor flushed.
        /// </summary>
        public virtual void Save(TEntity entity)
        {
            Save(entity, false, false);
        }

        /// <summary>
        /// Without flushing
        /// </summary>
        /// <param name="entity"></param>
        public abstract void Delete(TEntity entity);

        #region IRepository<TId> explicit implementation

        /// <summary>
        /// These explicit members return object so callers that hold only IRepository&lt;TId&gt;
        /// still reach the typed implementations.
        /// </summary>
        object IRepository<TId>.GetById(TId id)
        {
            return GetById(id);
        }

        object IRepository<TId>.LoadById(TId id)
        {
            return LoadById(id);
        }

        #endregion

        #region IRepository explicit implementation

        /// <summary>
        /// The unboxing cast needs the exact id type. A boxed long 5 throws InvalidCastException
        /// when TId is int.
        /// </summary>
        object IRepository.GetById(object id)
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
            // Retypes the lambda as Func<TEntity, bool> while keeping its object-typed parameter
            // and body. ProxySpecification then converts implicitly to the expression that the
            // typed Get takes.
            var body = Expression.Lambda<Func<TEntity, bool>>(expr.Body, expr.Parameters);
            return Get(new ProxySpecification<TEntity>(body));
        }

        IEnumerable<object> IRepository.GetAll()
        {
            return GetAll();
        }

        void IRepository.Save(object entity)
        {
            Save((TEntity)entity);
        }

        /// <summary>
        /// Forwards to the abstract Save with flush left at its default of false.
        /// </summary>
        void IRepository.Save(object entity, bool forceSave)
        {
            Save((TEntity)entity, forceSave);
        }

        void IRepository.Delete(object entity)
        {
            Delete((TEntity)entity);
        }

        #endregion

        #region IQuerable explicit implementation

        protected Repository(ILinqProvider linqProvider)
        {
            _linqProvider = linqProvider;
        }

        /// <summary>
        /// Enumerating the repository runs a query over all TEntity rows through the provider.
        /// </summary>
        public IEnumerator<TEntity> GetEnumerator()
        {
            return _linqProvider.AsQueryable<TEntity>().GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _linqProvider.AsQueryable<TEntity>().GetEnumerator();
        }

        public Type ElementType { get { return typeof(TEntity); } }
        public Expression Expression { get { return _linqProvider.AsQueryable<TEntity>().Expression; } }
        /// <summary>
        /// Expression and Provider come from a new queryable on each read, so LINQ operators
        /// applied to the repository build on a fresh root query.
        /// </summary>
        public IQueryProvider Provider { get { return _linqProvider.AsQueryable<TEntity>().Provider; } }

        #endregion
    }

    public static class Repository
    {
        /// <summary>
        /// Returns repository for TEntity of TId for the given module
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TId"></typeparam>
        /// <param name="module"></param>
        /// <returns></returns>
        public static IRepository<TEntity, TId> Of<TEntity, TId>(IModule module)
            where TEntity : class, IEntity<TId>
        {
            // A module without a repository factory yields null here, so callers must check the
            // result.
            var factory = module.Database.RepositoryFactory;
            if (factory != null)
            {
                return factory.CreateFor<TEntity, TId>();
            }

            return null;
        }

        /// <summary>
        /// Returns repository for TEntity of TId for PContext.ExecutingModule
        /// </summary>
        /// <typeparam name="TEntity">Entity type</typeparam>
        /// <typeparam name="TId">Identity type</typeparam>
        /// <returns></returns>
        public static IRepository<TEntity, TId> Of<TEntity, TId>()
            where TEntity : class, IEntity<TId>
        {
            // Resolves against whichever module PContext currently reports as executing.
            return Of<TEntity, TId>(PContext.ExecutingModule);
        }

        /// <summary>
        /// Returns repository for TEntity of int for PContext.ExecutingModule
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <returns></returns>
        public static IRepository<TEntity, int> Of<TEntity>()
            where TEntity : class, IEntity<int>
        {
            return Of<TEntity, int>();
        }

        public static IRepository Of(Type entityType)
        {
            // The id type is found by reflection, so any class implementing IEntity<> works
            // without generic arguments at the call site.
            var idType = GetEntityIdType(entityType);
            if (idType == null)
            {
                throw new InvalidOperationException("entityType must be assignable from IEntity<>");
            }

            return Of(entityType, idType);
        }

        internal static Type GetEntityIdType(Type type)
        {
            // GetInterfaces also lists inherited interfaces, so an entity gets its IEntity<> from
            // a base class too.
            var interfaces = type.GetInterfaces()
                .Where(t => t.IsGenericType && typeof(IEntity<>).Equals(t.GetGenericTypeDefinition()))
                .ToList();
            if (!interfaces.Any())
            {
                return null;
            }

            if (interfaces.Count > 1)
            {
                throw new NotSupportedException("Entities with multiple IEntity<> aren't supported");
            }

            // For a class implementing IEntity<int>, this returns typeof(int).
            return interfaces[0].GetGenericArguments().First();
        }

        /// <summary>
        /// A uniquely named non-public target for the reflection call below. A name lookup on Of
        /// would match several overloads.
        /// </summary>
        static IRepository<TEntity, TId> GetRepository<TEntity, TId>() 
            where TEntity : class, IEntity<TId>
        {
            return Of<TEntity, TId>();
        }

        public static IRepository Of(Type entityType, Type idType)
        {
            // MakeGenericMethod throws ArgumentException when entityType is not a class
            // implementing IEntity<idType>. Exceptions inside the call come back wrapped in
            // TargetInvocationException, and a module without a factory gives null.
            return (IRepository)typeof(Repository)
                .GetMethod("GetRepository", BindingFlags.Static | BindingFlags.NonPublic)
                .MakeGenericMethod(entityType, idType)
                .Invoke(null, null);
        }
    }
}
