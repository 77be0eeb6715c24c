using System.Collections.Generic;
using System.Linq;
using Calvanex.Docx.Styles;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Абзац
    /// </summary>
    public class DocxParagraph : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="style">Стиль абзаца</param>
        /// <param name="runs">Текстовые значения</param>
        /// <param name="outlineFromRun">Флаг, указывающий на то, что внешний вид абзаца определен в параметрах текстового значения</param>
        public DocxParagraph(DocxStyle style, IList<IDocxElement> runs, bool outlineFromRun)
        {
            Runs = runs;
            Style = style;

            if (Style != null)
            {
                if (Style.FirstLineIndent.HasValue)
                {
                    var firstTextRun = Runs.OfType<DocxTextRun>().FirstOrDefault();

                    if (firstTextRun != null)
                    {
                        if (firstTextRun.Style == null)
                            firstTextRun.Style = new DocxPresentedStyle();

                        firstTextRun.Style.FirstLineIndent = Style.FirstLineIndent;
                    }
                }
            }

            OutlineFromRun = outlineFromRun;
        }

        /// <summary>
        /// Стиль
        /// </summary>
        public DocxStyle Style { get; private set; }

        /// <summary>
        /// Флаг, указывающий на то, что внешний вид абзаца определен в параметрах текстового значения
        /// </summary>
        public bool OutlineFromRun { get; private set; }

        /// <summary>
        /// Текстовые значения
        /// </summary>
        public IEnumerable<IDocxElement> Runs { get; private set; }

        /// <summary>
        /// Возвращает имя тега, в котором должен находиться абзац
        /// </summary>
        /// <returns>Имя тега</returns>
        protected virtual string GetTagName()
        {
            if (Style != null && Style.OutlineLevel.HasValue && !OutlineFromRun)
            {
                var level = System.Math.Min(Style.OutlineLevel.Value, 5);
                return string.Format("h{0}", level + 1);
            }

            return "p";
        }

        /// <summary>
        /// Возвращает значение атрибута из открывающего тега абзаца
        /// </summary>
        /// <returns>Атрибуты</returns>
        protected virtual string GetAttributes()
        {
            return string.Format(" style=\"{0}\"", Style?.ToStyleDescription(false));
        }

        public override string GetOpeningTagHtml()
        {
            return string.Format(
                               "<{0}{1}>",
                                GetTagName(),
                                GetAttributes());
        }

        public override string GetContentsHtml()
        {
            return string.Concat(Runs.Select(r => r.ToHtml()));
        }

        public override string GetClosingTagHtml()
        {
            return string.Format("</{0}>", GetTagName());
        }
    }
}
