using System.Net;
using Calvanex.Docx.Styles;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий текстовый отрезок текста
    /// </summary>
    internal class DocxTextRun : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="text">Текст</param>
        /// <param name="style">Стиль</param>
        public DocxTextRun(string text, DocxStyle style)
        {
            Text = text;
            Style = style;
        }

        /// <summary>
        /// Текст
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Стиль
        /// </summary>
        public DocxStyle Style { get; internal set; }

        /// <summary>
        /// Возвращает значение атрибута из открывающего тега текстового отрезка
        /// </summary>
        /// <returns>Атрибуты</returns>
        protected virtual string GetAttributes()
        {
            if (Style == null) { return null; }
            return string.Format(" style=\"{0}\"", Style.ToStyleDescription(true));
        }

        public override string GetOpeningTagHtml()
        {
            return string.Format(
                                "<span{0}>",
                                GetAttributes());
        }

        public override string GetContentsHtml()
        {
            return WebUtility.HtmlEncode(Text);
        }

        public override string GetClosingTagHtml()
        {
            return "</span>";
        }
    }
}
