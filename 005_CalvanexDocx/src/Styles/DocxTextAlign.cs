namespace Calvanex.Docx.Styles
{
    /// <summary>
    /// Горизонтальное выравнивание текста
    /// </summary>
    public enum DocxTextAlign
    {
        /// <summary>
        /// Из левой части ячейки
        /// </summary>
        Left,
        /// <summary>
        /// Из правой части ячейки
        /// </summary>
        Right,
        /// <summary>
        /// Из центра ячейки
        /// </summary>
        Center,
        /// <summary>
        /// Вправо по ширине ячейки
        /// </summary>
        Justify
    }
}
