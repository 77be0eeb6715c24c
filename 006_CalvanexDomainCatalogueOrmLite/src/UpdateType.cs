/*
 * Kinds of update, each numbered explicitly from 1 to 5.
 */
namespace Calvanex.Domain.Catalogue.OrmLite
{
    public enum UpdateType
    {
        DatabaseSchema = 1,
        Software = 2,
        Catalogue = 3,
        Material = 4,
        Excerpt = 5
    }
}
