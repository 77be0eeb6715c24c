/*
 * Table row node whose subtree is one cell node for each cell of the row, in the row's order,
 * passing the document on so each cell can build its paragraph tree.
 */
using Calvanex.Docx.Elements;
using System.Collections.Generic;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Строка таблицы
    /// </summary>
    public class DocumentStructureTableRow : DocumentStructureHierarchicalElement
    {
        private DocxTableRow _element;
        private DocxDocument _doc;

        internal DocumentStructureTableRow(DocxTableRow element, DocxDocument doc)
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
                return DocumentStructureElementType.TableRow;
            }
        }

        public override IEnumerable<DocumentElement> EnumerateSubTree()
        {
            foreach (var cell in _element.Cells)
            {
                // Cells are wrapped one at a time as the caller iterates, and spanned cells are
                // yielded like any other.
                yield return new DocumentStructureTableCell(cell, _doc);
            }
        }
    }
}
