/*
 * Extracts text from a document stream: its intro, or a paragraph range between two ids.
 */
using System.IO;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public interface IDocumentPartsProvider
    {
        string GetCertainParagraphFromStream(Stream doc, string id, string lastIncludedId);
        string GetIntro(System.IO.Stream doc);
    }
}
