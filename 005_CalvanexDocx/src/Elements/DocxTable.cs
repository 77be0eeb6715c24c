/*
 * Table element rendered as a table tag wrapping the HTML of each row in order; Rows is settable
 * and is enumerated afresh on each render.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий таблицу
    /// </summary>
    public class DocxTable : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="rows">Строки таблицы</param>
        public DocxTable(IEnumerable<DocxTableRow> rows)
        {
            Rows = rows;
        }

        /// <summary>
        /// Строки таблицы
        /// </summary>
        public IEnumerable<DocxTableRow> Rows { get; set; }

        public override string GetOpeningTagHtml()
        {
            return "<table>";
        }

        public override string GetContentsHtml()
        {
            // An empty Rows gives an empty table element; a null Rows throws inside Select.
            return string.Concat(Rows.Select(r => r.ToHtml()));
        }

        public override string GetClosingTagHtml()
        {
            return "</table>";
        }
    }
}
