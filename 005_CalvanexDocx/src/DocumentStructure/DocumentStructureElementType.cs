namespace Calvanex.Docx.DocumentStructure
{
    /// <summary>
    /// Тип элемента
    /// </summary>
    public enum DocumentStructureElementType
    {
        /// <summary>
        /// Абзац
        /// </summary>
        ParagraphItem,
        /// <summary>
        /// Строка
        /// </summary>
        RunItem,
        /// <summary>
        /// Таблица
        /// </summary>
        Table,
        /// <summary>
        /// Строка таблицы
        /// </summary>
        TableRow,
        /// <summary>
        /// Ячейка таблицы
        /// </summary>
        TableCell,
        /// <summary>
        /// Данные
        /// </summary>
        Content,
        /// <summary>
        /// Ссылка на изображение
        /// </summary>
        ImageReference,
    }
}
