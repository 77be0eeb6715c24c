/*
 * Creates OrmLite connection factories and can drop the underlying database.
 */
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public interface IDbConnectionFactoryFactory
    {
        void DropDatabase();

        IDbConnectionFactory Create();
    }
}
