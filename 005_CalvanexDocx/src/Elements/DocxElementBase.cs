namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Базовый класс для элемента документа
    /// </summary>
    public abstract class DocxElementBase : IDocxElement
    {
        public abstract string GetOpeningTagHtml();
        public abstract string GetClosingTagHtml();
        public abstract string GetContentsHtml();
        /// <summary>
        /// Преобразовывает в HTML
        /// </summary>
        /// <returns>HTML</returns>
        public string ToHtml()
        {
            return GetOpeningTagHtml() + GetContentsHtml() + GetClosingTagHtml();
        }
    }
}
