/*
 * Picture run rendered as a bare self-closing img tag with no size; ToHtml yields just that tag,
 * since content and closing parts are null.
 */
namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Класс, описывающий изображение       
    /// </summary>
    internal class DocxPictureRun : DocxElementBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="src">Путьо назначения</param>
        public DocxPictureRun(string src)
        {
            Src = src;
        }

        /// <summary>
        /// Путь назначения
        /// </summary>
        public string Src { get; private set; }

        public override string GetOpeningTagHtml()
        {
            // Encoding the source keeps quotes or ampersands in it from breaking the attribute.
            return string.Format("<img src=\"{0}\"/>", System.Net.WebUtility.HtmlEncode(Src));
        }

        public override string GetClosingTagHtml()
        {
            return null;
        }

        public override string GetContentsHtml()
        {
            return null;
        }
    }
}
