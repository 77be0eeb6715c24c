/*
 * Table cell element rendered as a td. Its one style attribute is built from the border flags,
 * width, vertical alignment and padding, followed by colspan and rowspan when either is above one.
 * Content is the joined HTML of the cell's paragraphs. Width and Rowspan are not set by the
 * constructor, so they stay zero unless assigned, and zero leaves them out of the output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Wordprocessing;
using Calvanex.Docx.Styles;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий ячейку таблицы
    /// </summary>
    public class DocxTableCell : DocxElementBase
    {
        /// <summary>
        /// Рамка по умолчанию
        /// </summary>
        public const string DefaultBorder = "solid 1px black";

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="borders">Обрамляющие рамки ячейки</param>
        /// <param name="verticalAlign">Вертикальное выравнивание</param>
        /// <param name="span">Кол-во объединенных ячеек</param>
        /// <param name="paragraphs">Слова ячейки</param>
        /// <param name="verticalMerge">Стиль объединения ячеек</param>
        /// <param name="padding">Внутренние отступы</param>
        public DocxTableCell(DocxTableCellBorder borders, DocxTableCellVerticalAlign verticalAlign, int span, IEnumerable<DocxParagraph> paragraphs, VerticalMerge verticalMerge, TableCellMargin padding)
        {
            Borders = borders;
            VerticalAlign = verticalAlign;
            Span = span;
            Paragraphs = paragraphs;
            VerticalMerge = verticalMerge;
            Padding = padding;
        }

        /// <summary>
        /// Слова ячейки
        /// </summary>
        public IEnumerable<DocxParagraph> Paragraphs { get; private set; }

        /// <summary>
        /// Кол-во объединенных ячеек
        /// </summary>
        public int Span { get; set; }

        /// <summary>
        /// Размер ячейки по ширине, в процентах от содержащего таблицу объекта
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Вертикальное выравнивание ячейки
        /// </summary>
        public DocxTableCellVerticalAlign VerticalAlign { get; private set; }

        /// <summary>
        /// Обрамляющие рамки ячейки
        /// </summary>
        public DocxTableCellBorder Borders { get; set; }

        /// <summary>
        /// Стиль объединения ячеек
        /// </summary>
        public VerticalMerge VerticalMerge { get; set; }

        /// <summary>
        /// Количество объединяемых ячеек уже "вниз"
        /// </summary>
        public int Rowspan { get; set; }

        /// <summary>
        /// Внутренние отступы
        /// </summary>
        public TableCellMargin Padding { get; set; }

        /// <summary>
        /// Возвращает значение атрибута из открывающего тега ячейки
        /// </summary>
        /// <returns>Атрибуты</returns>
        protected virtual string GetAttributes()
        {
            // All CSS goes into one style attribute; colspan and rowspan are added only after its
            // closing quote.
            var result = new StringBuilder();
            result.Append(" style=\"");
            // A side gets DefaultBorder only if its flag is set, otherwise none; the None flag has
            // its own bit and affects no side.
            result.AppendFormat("border-left:{0};",
             Borders.HasFlag(DocxTableCellBorder.Left) ? DefaultBorder : "none");
            result.AppendFormat("border-top:{0};",
             Borders.HasFlag(DocxTableCellBorder.Top) ? DefaultBorder : "none");
            result.AppendFormat("border-right:{0};",
             Borders.HasFlag(DocxTableCellBorder.Right) ? DefaultBorder : "none");
            result.AppendFormat("border-bottom:{0};",
             Borders.HasFlag(DocxTableCellBorder.Bottom) ? DefaultBorder : "none");
            // Width is a percentage; the replace turns a comma decimal separator from the current
            // culture into a dot, e.g. 33,5 becomes 33.5%.
            if (Width > 0)
                result.AppendFormat("width:{0}%;", Width.ToString().Replace(",","."));
            // The lowercased enum name is the CSS keyword: Top gives top, Middle gives middle,
            // Bottom gives bottom.
            result.AppendFormat("vertical-align:{0};",
             VerticalAlign.ToString().ToLower());
            int marginWidth;
            // Margin widths are read as twentieths of a point, then multiplied by 1.3 and rounded;
            // e.g. 108 gives 5.4 × 1.3 = 7.02, so 7px. A missing or non-numeric width falls back
            // to 5px.
            if (Padding.StartMargin != null && Padding.StartMargin.Width != null && int.TryParse(Padding.StartMargin.Width.Value, out marginWidth))
            {
                result.AppendFormat($" padding-left: {System.Math.Round(marginWidth / 20.0 * 1.3)}px;");
            }
            else
            {
                result.AppendFormat($" padding-left: 5px;");
            }

            // A width of 0 gives 0px, not the 5px fallback, because only absent or unparsable
            // values fall back.
            if (Padding.TopMargin != null && Padding.TopMargin.Width != null && int.TryParse(Padding.TopMargin.Width.Value, out marginWidth))
            {
                result.AppendFormat($" padding-top: {System.Math.Round(marginWidth / 20.0 * 1.3)}px;");
            }
            else
            {
                result.AppendFormat($" padding-top: 5px;");
            }
            
            // EndMargin maps to the right side and StartMargin to the left, as for left-to-right
            // text.
            if (Padding.EndMargin != null && Padding.EndMargin.Width != null && int.TryParse(Padding.EndMargin.Width.Value, out marginWidth))
            {
                result.AppendFormat($" padding-right: {System.Math.Round(marginWidth / 20.0 * 1.3)}px;");
            }
            else
            {
                result.AppendFormat($" padding-right: 5px;");
            }
            
            // Same rule for the bottom; e.g. 50 gives 2.5 × 1.3 = 3.25, rounded to 3px.
            if (Padding.BottomMargin != null && Padding.BottomMargin.Width != null && int.TryParse(Padding.BottomMargin.Width.Value, out marginWidth))
            {
                result.AppendFormat($" padding-bottom: {System.Math.Round(marginWidth / 20.0 * 1.3)}px;");
            }
            else
            {
                result.AppendFormat($" padding-bottom: 5px;");
            }

            result.Append("\"");

            // A Span of 0 or 1 adds no colspan; e.g. 3 gives colspan="3".
            if (Span > 1)
                result.AppendFormat(" colspan=\"{0}\"", Span);

            // Rowspan stays 0 unless it is set after construction, so by default it is omitted.
            if (Rowspan > 1)
                result.AppendFormat(" rowspan=\"{0}\"", Rowspan);

            return result.ToString();
        }

        public override string GetOpeningTagHtml()
        {
            return string.Format(
                                "<td{0}>", GetAttributes());
        }

        public override string GetContentsHtml()
        {
            return string.Concat(Paragraphs.Select(p => p.ToHtml()));
        }

        public override string GetClosingTagHtml()
        {
            return "</td>";
        }
    }
}
