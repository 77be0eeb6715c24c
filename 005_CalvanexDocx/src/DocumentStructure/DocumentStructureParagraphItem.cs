/*
 * Paragraph heading node whose name is the joined text of every text run in the paragraph; other
 * run kinds, such as hyperlinks and pictures, add nothing.
 */
using Calvanex.Docx.Elements;
using System.Linq;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Абзац
    /// </summary>
    public class DocumentStructureParagraphItem : DocumentStructureHeadingElement
    {
        private DocxParagraph _element;

        internal DocumentStructureParagraphItem(DocxParagraph element)
            : base(element)
        {
            _element = element;
        }

        /// <summary>
        /// Тип элемента
        /// </summary>
        public override DocumentStructureElementType Type
        {
            get
            {
                return DocumentStructureElementType.ParagraphItem;
            }
        }

        /// <summary>
        /// Возвращает имя
        /// </summary>
        /// <returns>Имя</returns>
        protected override string GetName()
        {
            var result = string.Concat(_element.Runs.OfType<DocxTextRun>().Select(c => c.Text));
            // Drops the paragraph once the name is built; Lazy calls GetName only once, so the
            // field is not read again.
            _element = null;
            return result;
        }
    }
}
