/*
 * Tag maintenance by name: remove a tag or rename it.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface ITagService
    {
        void Remove(string tag);
        void Rename(string oldTagName, string newTagName);
    }
}
