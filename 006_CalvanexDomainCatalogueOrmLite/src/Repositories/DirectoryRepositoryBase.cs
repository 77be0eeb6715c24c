using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// Base repository implementation for database directory entity
    /// Implements IDirectoryRepository interface using ServiceStack.OrmLite
    /// </summary>
    /// <typeparam name="TEntity">Type of the entity being managed</typeparam>
    /// <typeparam name="TId">Type of the entity's identifier</typeparam>
    public class DirectoryRepositoryBase<TEntity, TSchema, TId>
		: OrmLiteDeleteOnlyRepository<TEntity, TSchema, TId>, IDirectoryRepository<TEntity, TId>
		where TEntity : IDirectoryEntity<TId>, new()
		where TSchema : class, IDirectorySchema<TId>, new()
		where TId : IEquatable<TId>
	{
		private NodeData _node;
        private readonly string _getPageDataQuery;
        /// <summary>
        /// The constructor always replaces this initial query with a version that targets the
        /// schema's own table.
        /// </summary>
        protected readonly string _getTotalActiveCategoriesCount = "SELECT COUNT(c.Id) FROM UserMaterialCategories c WHERE c.NodeId = @nodeId AND c.IsActive = true;";

        /// <summary>
        /// Constructor
        /// Initializes internal dependencies using db connection factory dependency object provided by IoC container
        /// </summary>
        /// <param name="connectionFactory">A database connection factory dependency object provided by IoC container</param>
		public DirectoryRepositoryBase(IDbConnectionFactory connectionFactory, NodeData node) : base(connectionFactory)
		{
			if (node == null) {
				throw new ArgumentNullException("node");
			}
			_node = node;
            // Virtual calls from the constructor run overrides before a subclass constructor body
            // has run, so overrides of these builders must not read subclass fields.
            var tableName = GetTableName();
			_getPageDataQuery = GetGetPageDataQuery(tableName);
            _getTotalActiveCategoriesCount = GetAllActiveCategoriesCount(tableName);
        }
        protected virtual string GetTableName()
        {
            // The table name comes from the schema's Alias attribute, or from the schema class
            // name when it has none.
            return typeof(TSchema).GetCustomAttributes(typeof(AliasAttribute), true)
                .Cast<AliasAttribute>()
                .Select(a => a.Name)
                .FirstOrDefault() 
                ?? typeof(TSchema).Name;
        }

        protected virtual string GetGetPageDataQuery(string tableName){
            // Doubled braces survive this Format as {0}..{3} for BuildPagingQuery: {0} is the sort
            // column, {1} the direction, {2} the offset and {3} the page size. Sorting on LOWER
            // makes the order ignore case.
            return string.Format("SELECT c.Id, c.Name FROM {0} c WHERE IsActive = true AND c.NodeId = @nodeId ORDER BY LOWER(c.{{0}}) {{1}} LIMIT {{3}} OFFSET {{2}}", tableName);
        }

        protected virtual string GetAllActiveCategoriesCount(string tableName){
            return string.Format("SELECT COUNT(c.Id) FROM {0} c WHERE c.NodeId = @nodeId AND c.IsActive = true;", tableName);
        }

        protected override TEntity MapEntity(TSchema dto)
        {
            var e = new TEntity();
            e.Id = dto.Id;
            e.Name = dto.Name;
            e.IsActive = dto.IsActive;
            return e;
        }

		/// <summary>
		/// Internal method that executes logic required for validation, logging and removal of entity
		/// </summary>
		/// <param name="id">Id of the entity to be removed</param>
		protected override void DeleteById(IDbConnection db, TId id) {
			_log.TryLogOperation(id, RepositoryAction.Delete);
			// This is a soft delete. The row is kept with IsActive false, and only within the
			// current node, so GetOrCreate can later revive it by name.
			db.Update<TSchema>(MakeDeleteQuery(), e => e.NodeId == this._node.Id && e.Id.Equals(id));
        }

        /// <summary>
        /// Holds the columns to overwrite on delete, given as an anonymous object.
        /// </summary>
        protected virtual object MakeDeleteQuery()
        {
            return new { IsActive = false };
        }

        /// <summary>
        /// Internal method retrieving entity from database by Id
        /// </summary>
        /// <param name="db">Database access interface</param>
        /// <param name="id">Id of the entity to be retrieved</param>
        /// <returns>Returns entity as DTO object</returns>
        protected override TSchema SelectById(IDbConnection db, TId id) {

			// This is scoped to the current node, and inactive rows are still returned.
			return db.SelectParam<TSchema>(p => p.NodeId == this._node.Id && p.Id.Equals(id)).FirstOrDefault();
		}

		/// <summary>
		/// Internal method to retrieve SelectAll query result
		/// </summary>
		/// <param name="db">Database access interface</param>
		/// <returns>Query result exposed as IEnumerable</returns>
		protected override IEnumerable<TSchema> SelectAll(IDbConnection db) {
			return db.SelectParam<TSchema>(p => p.NodeId == this._node.Id);
		}

		protected virtual string BuildPagingQuery(string sortBy, bool sortAsc, int pageSize, int pageNumber) {
			// sortBy is placed straight into the SQL text, so only Id or Name are accepted, in any
			// letter case.
			if (!(string.Equals("Id", sortBy, StringComparison.OrdinalIgnoreCase) || string.Equals("Name", sortBy, StringComparison.OrdinalIgnoreCase))) {
				throw new ArgumentException("Invalid value of sortBy");
			}

			// Page numbers start at 1. For example, page 3 with a page size of 20 gives offset 40.
			var offset = (pageNumber - 1) * pageSize;
			var order = sortAsc ? "ASC" : "DESC";

			// Offset goes into {2} and pageSize into {3}, which matches the LIMIT {3} OFFSET {2}
			// order in the template.
			return string.Format(_getPageDataQuery, sortBy, order, offset, pageSize);
		}

		protected virtual TSchema CreateNewSchema(string name)
		{
			var schemaToUpdate = new TSchema();
			schemaToUpdate.Name = name;
			schemaToUpdate.IsActive = true;
			schemaToUpdate.NodeId = this._node.Id;
			return schemaToUpdate;
		}

		protected virtual void InsertSchema(TSchema schema, IDbConnection db)
		{
			// Only Name, IsActive and NodeId are written, so the database assigns Id.
			db.InsertOnly(schema, p => p.Insert(e => new { e.Name, e.IsActive, e.NodeId}));
		}

		#region IDirectoryRepository implementation
		/// <summary>
		/// Retrieves collection of entities with names containing a filter string provided
		/// </summary>
		/// <param name="filter">Filter string</param>
		/// <returns>Collection of entities filtered</returns>
		public IEnumerable<TEntity> Lookup(string filter)
		{
			using (var db = ConnectionFactory.OpenDbConnection()) {
				// Returns only active entries of the current node whose name contains the filter.
				return db.SelectParam<TSchema>(p => p.NodeId == this._node.Id && p.IsActive && p.Name.Contains(filter)).Select(p => MapEntity(p));
			}
		}

		/// <summary>
		/// Retrieves entity by name provided if it already exists. Create new entity object otherwise and returns it.
		/// </summary>
		/// <param name="name">Entity name</param>
		/// <returns>Returns existing entity, or newly created, if entity with this name does not exist</returns>
		public TEntity GetOrCreate(string name)
		{
			using (IDbConnection db = ConnectionFactory.OpenDbConnection()) {
				using (var transaction = db.OpenTransaction()) {
					// An exact name match within the node, which also finds inactive rows, so a
					// deleted name is reactivated instead of inserted a second time.
					TSchema entity = db.SelectParam<TSchema>(p => p.NodeId == this._node.Id && p.Name == name).FirstOrDefault();
					if (entity == null) {
						entity = CreateNewSchema(name);
						InsertSchema(entity, db);
					} else if (!entity.IsActive) {
						TId id = entity.Id;
						var schemaToUpdate = new TSchema();
						schemaToUpdate.IsActive = true;
						// UpdateNonDefaults writes only fields that differ from their defaults,
						// here just IsActive. The id comes from a row already scoped to this node.
						db.UpdateNonDefaults(schemaToUpdate, p => p.Id.Equals(id));
						entity.IsActive = true;
					}

					transaction.Commit();

					return MapEntity(entity);
				}
			}
		}

		/// <summary>
		/// Changes a name of the entity with id provided, if a new name is unique
		/// </summary>
		/// <param name="id">Id of the entity to change name of</param>
		/// <param name="name">New name for entity</param>
		public virtual void Rename(TId id, string name)
		{
			using (var db = ConnectionFactory.OpenDbConnection()) {
				using (var transaction = db.OpenTransaction()) {
					Rename(db, id, name);
					transaction.Commit();
				}
			}
		}

		/// <summary>
		/// Changes a name of the entity with id provided, if a new name is unique
		/// </summary>
		/// <param name="db">Database connection interface</param>
		/// <param name="id">Id of the entity to change name of</param>
		/// <param name="name">New name for entity</param>
		public virtual void Rename(IDbConnection db, TId id, string name)
		{
			_log.TryLogOperation(id, RepositoryAction.Update);

			// Only active rows of this node with another id block the name. Inactive duplicates do
			// not block it. Call inside a transaction so the check and the update stay together.
			if (db.Count<TSchema>(p => !p.Id.Equals(id) && p.NodeId == this._node.Id && p.Name == name && p.IsActive == true) > 0) {
				throw new InvalidOperationException("Entity with the same name already exists");
			}

			var schemaToUpdate = new TSchema();
			schemaToUpdate.Name = name;
			// Only Name is written. A null name counts as a default and would not be written.
			db.UpdateNonDefaults(schemaToUpdate, p => p.Id.Equals(id) && p.NodeId == this._node.Id);
        }

        /// <summary>
        /// Retrieves a sorted page of active entities
        /// </summary>
        /// <param name="pageSize">Number of entities to be retrieved</param>
        /// <param name="pageNumber">Number of the page to be retrieved</param>
        /// <param name="sortBy">Name of the property to be used for sorting</param>
        /// <param name="descending">True, if sort is in descending order</param>
        public virtual EntitiesPage<TEntity> GetSortedPage(int pageSize, int pageNumber, string sortBy, bool descending){
			// The query builder takes an ascending flag, so the descending argument is inverted
			// here.
			var query = BuildPagingQuery(sortBy, !descending, pageSize, pageNumber);
			Guid userId = _node.Id;

            using (IDbConnection db = ConnectionFactory.OpenDbConnection()) {
                using (var transaction = db.OpenTransaction()) {
                    var dtos = db.SqlList<TSchema>(query, new {nodeId = userId}).Select(MapEntity).ToList();
                    int rowsCount = db.SqlScalar<int>(_getTotalActiveCategoriesCount, new { nodeId = userId });
					return new EntitiesPage<TEntity>{Entities = dtos, TotalCount = rowsCount};
                }
            }
        }

        /// <summary>
        /// Counts only active rows of the current node.
        /// </summary>
        public int GetAllActiveCount(){
            using (IDbConnection db = ConnectionFactory.OpenDbConnection()) {
                using (var transaction = db.OpenTransaction()) {
                    return db.SqlScalar<int>(_getTotalActiveCategoriesCount, new { nodeId = _node.Id });
                }
            }
        }
        #endregion
    }
}
