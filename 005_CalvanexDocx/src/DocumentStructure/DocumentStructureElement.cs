using Calvanex.Docx.Elements;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Элемент структуры документа
    /// </summary>
    public abstract class DocumentStructureElement : DocumentElement
    {
        private IDocxElement _element;

        internal DocumentStructureElement(IDocxElement element)
        {
            _element = element;
        }

        /// <summary>
        /// Открывающий html-тег элемента
        /// </summary>
        /// <returns>Открывающий html-тег элемента</returns>
        public virtual string GetOpeningTagHtml()
        {
            return _element.GetOpeningTagHtml();
        }

        /// <summary>
        /// Данные элемента
        /// </summary>
        /// <returns>HTML данных</returns>
        public virtual string GetContentsHtml()
        {
            return _element.GetContentsHtml();
        }

        /// <summary>
        /// Закрывающий html-тег элемента
        /// </summary>
        /// <returns>Закрывающий html-тег элемента</returns>
        public virtual string GetClosingTagHtml()
        {
            return _element.GetClosingTagHtml();
        }

        /// <summary>
        /// html элемента для отображения на странице
        /// </summary>
        /// <returns>html элемента</returns>
        public virtual string GetHtml()
        {
            return _element.ToHtml();
        }
    }
}
