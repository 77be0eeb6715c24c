using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий строку таблицы
    /// </summary>
    public class DocxTableRow : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="cells">Ячейки строки таблицы</param>
        public DocxTableRow(IEnumerable<DocxTableCell> cells)
        {
            Cells = cells.ToArray();
        }

        /// <summary>
        /// Ячейки строки таблицы
        /// </summary>
        public DocxTableCell[] Cells { get; set; }

        public override string GetOpeningTagHtml()
        {
            return "<tr>";
        }

        public override string GetContentsHtml()
        {
            return string.Concat(Cells.Select(c => c.ToHtml()));
        }

        public override string GetClosingTagHtml()
        {
            return "</tr>";
        }
    }
}
