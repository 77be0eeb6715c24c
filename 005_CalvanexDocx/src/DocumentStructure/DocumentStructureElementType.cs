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
        /// <summary>
        /// Names that the course generator (034) and the briefing packager (038) read these types
        /// under: a heading of the table of contents, text outside it and a table.
        /// </summary>
        Structure = ParagraphItem,
        OutsideStructure = Content,
        BeforeStructure = Table,
        Heading = ParagraphItem,
        Picture = Content,
        /// <summary>
        /// Lists, which the briefing packager writes as a whole; this reader gives list items as
        /// paragraphs, so no element has these types.
        /// </summary>
        List = ImageReference + 1,
        OrderedList,
        UnorderedList,
    }
}
