/*
 * Marks a structure node of the Content kind; its HTML comes from the wrapped element through the
 * base class, and it has no subtree.
 */
using Calvanex.Docx.Elements;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Данные
    /// </summary>
    public class DocumentStructureContent : DocumentStructureElement
    {
        internal DocumentStructureContent(IDocxElement element)
            : base(element)
        {
        }

        /// <summary>
        /// Тип элемента
        /// </summary>
        public override DocumentStructureElementType Type
        {
            get
            {
                return DocumentStructureElementType.Content;
            }
        }
    }
}
