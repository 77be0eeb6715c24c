/*
 * Declares a lookup returning the whole tree as an untyped object, which callers must cast to use.
 */
namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptTreeProvider
    {
        object GetWholeTree();
    }
}
