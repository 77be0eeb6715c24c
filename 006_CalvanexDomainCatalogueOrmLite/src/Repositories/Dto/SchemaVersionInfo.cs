/*
 * Holds the highest catalogue and exam schema version numbers.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class SchemaVersionInfo
    {
        public int MaxCatalogueSchemaVersion { get; set; }
        public int MaxExamSchemaVersion { get; set; }
    }
}
