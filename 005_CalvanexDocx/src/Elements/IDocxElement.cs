namespace Calvanex.Docx.Elements
{
    /// <summary>
    /// Интерфейс, описывающий элемент документа
    /// </summary>
    public interface IDocxElement
    {
        /// <summary>
        /// Преобразовывает в HTML
        /// </summary>
        /// <returns>HTML</returns>
        string ToHtml();
        /// <summary>
        /// Открывающий тег HTML
        /// </summary>
        /// <returns>Открывающий HTML-тег</returns>
        string GetOpeningTagHtml();
        /// <summary>
        /// Закрывающий тег HTML
        /// </summary>
        /// <returns>Закрывающий HTML-тег</returns>
        string GetClosingTagHtml();
        /// <summary>
        /// HTML содержимого
        /// </summary>
        /// <returns>HTML содержимого</returns>
        string GetContentsHtml();
    }
}
