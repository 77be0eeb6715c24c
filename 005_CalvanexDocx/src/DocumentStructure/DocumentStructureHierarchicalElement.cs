using Calvanex.Docx.Elements;
using System.Collections.Generic;

namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Элемент иерархической структуры документа
    /// </summary>
    public abstract class DocumentStructureHierarchicalElement : DocumentStructureElement
    {
        /// <summary>
        /// Выводит список вложенных элементов
        /// </summary>
        /// <returns>Список вложенных элементов</returns>
        public abstract IEnumerable<DocumentElement> EnumerateSubTree();

        protected DocumentStructureHierarchicalElement(IDocxElement element)
            : base(element)
        {
        }
    }
}
