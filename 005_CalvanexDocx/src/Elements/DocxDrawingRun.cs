/*
 * Drawing run rendered as a self-closing img tag whose size comes from Width and Height in points;
 * content and closing tag are null, so ToHtml gives only the img.
 */
namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Рисунок
    /// </summary>
    internal class DocxDrawingRun : DocxElementBase
    {
        public DocxDrawingRun(string src, int width, int height)
        {
            Src = src;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Путь назначения
        /// </summary>
        public string Src { get; private set; }

        /// <summary>
        /// Ширина изображения
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Высота изображения
        /// </summary>
        public int Height { get; private set; }
        public override string GetOpeningTagHtml()
        {
            // Src is HTML-encoded before going into the attribute; e.g. width 100 and height 50
            // give width:100pt;height:50pt.
            return string.Format("<img src=\"{0}\" style=\"width:{1}pt;height:{2}pt\"/>",
                System.Net.WebUtility.HtmlEncode(Src), Width, Height);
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
