namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Элемент структуры документа
    /// </summary>
    public abstract class DocumentElement
    {
        /// <summary>
        /// Тип элемента
        /// </summary>
        public abstract DocumentStructureElementType Type { get; }
    }
}
