/*
 * Heading node whose name comes from run-level outline: only text runs sharing the first text
 * run's outline level are joined.
 */
using Calvanex.Docx.Elements;
using System.Linq;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Строка
    /// </summary>
    public class DocumentStructureRunItem : DocumentStructureHeadingElement
    {
        private DocxParagraph _element;

        internal DocumentStructureRunItem(DocxParagraph element)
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
                return DocumentStructureElementType.RunItem;
            }
        }

        /// <summary>
        /// Возвращает имя
        /// </summary>
        /// <returns>Имя</returns>
        protected override string GetName()
        {
            string result = null;
            var content = _element.Runs.OfType<DocxTextRun>().FirstOrDefault();

            // With no text run in the paragraph the name stays null.
            if (content != null)
            {
                // Runs without a style are left out; e.g. text runs at outline levels 0, 0, 1 give
                // the first two texts joined.
                result = string.Concat(_element.Runs.OfType<DocxTextRun>().Where(r => r.Style != null && r.Style.OutlineLevel.Equals(content.Style.OutlineLevel)).Select(r => r.Text));
            }

            _element = null;

            return result;
        }
    }
}
