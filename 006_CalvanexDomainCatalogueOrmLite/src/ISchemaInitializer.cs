/*
 * Creates the schema through a connection factory factory, with a createNew flag.
 */
namespace Calvanex.Domain.Catalogue.OrmLite
{
    public interface ISchemaInitializer
    {
        void CreateSchema(IDbConnectionFactoryFactory factory, bool createNew);
    }
}
