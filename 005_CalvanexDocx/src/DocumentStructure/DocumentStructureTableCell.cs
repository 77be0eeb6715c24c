/*
 * Table cell node whose subtree is the cell's paragraphs, turned into structure elements by the
 * document and then arranged into a tree by the document's EnumerateTree, like body content.
 */
using Calvanex.Docx.Elements;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Ячейка таблицы
    /// </summary>
    public class DocumentStructureTableCell : DocumentStructureHierarchicalElement
    {
        private DocxTableCell _element;
        private DocxDocument _doc;

        internal DocumentStructureTableCell(DocxTableCell element, DocxDocument doc)
            : base(element)
        {
            _element = element;
            _doc = doc;
        }

        /// <summary>
        /// Тип элемента
        /// </summary>
        public override DocumentStructureElementType Type
        {
            get
            {
                return DocumentStructureElementType.TableCell;
            }
        }

        public override IEnumerable<DocumentElement> EnumerateSubTree()
        {
            // Paragraphs for which CreateDocumentStructureElement returns null are filtered out
            // before they reach the queue.
            var queue = new LazyQueue<DocumentElement>(
            _element.Paragraphs.Select(p => _doc.CreateDocumentStructureElement(p)).Where(p => p != null));
            return _doc.EnumerateTree(queue, null);
        }
    }
}
