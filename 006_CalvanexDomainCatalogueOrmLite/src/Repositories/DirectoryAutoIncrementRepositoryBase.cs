using System.Data;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// A directory whose int ids the database assigns (serial column): after an insert the schema
    /// row carries the id it got, which Add returns.
    /// </summary>
    public class DirectoryAutoIncrementRepositoryBase<TEntity, TSchema> : DirectoryRepositoryBase<TEntity, TSchema, int>
        where TEntity : IDirectoryEntity<int>, new()
        where TSchema : class, IDirectorySchema<int>, new()
    {
        public DirectoryAutoIncrementRepositoryBase(IDbConnectionFactory connectionFactory, NodeData node)
            : base(connectionFactory, node)
        {
        }

        protected override void InsertSchema(TSchema schema, IDbConnection db)
        {
            base.InsertSchema(schema, db);
            schema.Id = (int)db.GetLastInsertId();
        }
    }
}
