using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий ссылку
    /// </summary>
    internal class DocxHyperlink : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="runs">Текстовые значения ссылки</param>
        /// <param name="href">Путь к странице ссылки</param>
        public DocxHyperlink(IList<IDocxElement> runs, string href)
        {
            Runs = runs;
            Href = href;
        }
        /// <summary>
        /// Текстовые значения
        /// </summary>
        public IEnumerable<IDocxElement> Runs { get; private set; }
        /// <summary>
        /// Путь к странице, на которую ведет ссылка
        /// </summary>
        public string Href { get; private set; }
        /// <summary>
        /// Открывающий тег HTML
        /// </summary>
        /// <returns>Открывающий тег HTML</returns>
        public override string GetOpeningTagHtml()
        {
            return $"<a href=\"{WebUtility.HtmlEncode(Href)}\">";
        }

        public override string GetContentsHtml()
        {
            return string.Concat(Runs.Select(r => r.ToHtml()));
        }
        /// <summary>
        /// Закрывающий тег HTML
        /// </summary>
        /// <returns>Закрывающий тег HTML</returns>
        public override string GetClosingTagHtml()
        {
            return "</a>";
        }
    }
}
