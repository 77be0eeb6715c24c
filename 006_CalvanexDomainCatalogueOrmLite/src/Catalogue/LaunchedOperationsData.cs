/*
 * Holds only a request id string, in a lower-case property.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class LaunchedOperationsData
    {
        public string requestId { get; set; }
    }
}
