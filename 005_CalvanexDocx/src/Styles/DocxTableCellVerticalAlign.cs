namespace Calvanex.Docx.Styles
{
    /// <summary>
    /// Вертикальное позиционирование содержимого
    /// </summary>
    public enum DocxTableCellVerticalAlign
    {
        /// <summary>
        /// По верху ячейки
        /// </summary>
        Top,
        /// <summary>
        /// По центру ячейки
        /// </summary>
        Middle,
        /// <summary>
        /// По низу ячейки
        /// </summary>
        Bottom,
    }
}
