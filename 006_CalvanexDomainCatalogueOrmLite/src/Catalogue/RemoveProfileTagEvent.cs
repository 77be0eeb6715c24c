/*
 * A payload holding a single Tag string and nothing else.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class RemoveProfileTagEvent
    {
        public string Tag { get; set; }
    }
}
