/*
 * Table node whose subtree is one row node for each table row. Each row node is created as
 * enumeration reaches it and gets the same document, so rows and cells can build their own
 * children.
 */
using Calvanex.Docx.Elements;
using System.Collections.Generic;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Таблица
    /// </summary>
    public class DocumentStructureTable : DocumentStructureHierarchicalElement
    {
        private DocxTable _element;
        private DocxDocument _doc;

        internal DocumentStructureTable(DocxTable element, DocxDocument doc)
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
                return DocumentStructureElementType.Table;
            }
        }

        public override IEnumerable<DocumentElement> EnumerateSubTree()
        {
            foreach (var row in _element.Rows)
            {
                // A new row node is made on every enumeration, not cached.
                yield return new DocumentStructureTableRow(row, _doc);
            }
        }
    }
}
