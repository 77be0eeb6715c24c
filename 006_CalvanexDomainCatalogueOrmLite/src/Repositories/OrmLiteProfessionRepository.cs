/*
 * Stores a new profession by building a schema row from the entity's name alone and inserting it
 * inside a transaction, then returns that row's Id.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteProfessionRepository : DirectoryAutoIncrementRepositoryBase<Profession, Schema.Profession>, IProfessionRepository
    {
        public OrmLiteProfessionRepository(IDbConnectionFactory connectionFactory, JALNOTIX.Core.NodeData node) 
            : base(connectionFactory, node)
        {
        }

        public override int Add(Profession entity)
        {
            Schema.Profession schemaEntity = CreateNewSchema(entity.Name);
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var tran = db.OpenTransaction())
            {
                InsertSchema(schemaEntity, db);
                // Commit comes before reading Id; if InsertSchema throws, the uncommitted
                // transaction is disposed by the using block and the insert is rolled back.
                tran.Commit();
                return schemaEntity.Id;
            }
        }
    }
}
