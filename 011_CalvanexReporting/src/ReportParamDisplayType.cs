namespace Calvanex.Reporting
{
    /// <summary>
    /// Checkbox and select lists allow several values, radio and drop-down lists one; values are
    /// implicit, starting at 0.
    /// </summary>
    public enum ReportParamDisplayType
    {
        /// <summary>
        /// Множественный выбор, чекбоксы
        /// </summary>
        CheckboxList,

        /// <summary>
        /// Одиночный выбор, радиобаттоны
        /// </summary>
        RadioList,

        /// <summary>
        /// Одиночный выбор, выпадающий список
        /// </summary>
        DropDownList,

        /// <summary>
        /// Множественный выбор, выпадающий список
        /// </summary>
        SelectList,

        /// <summary>
        /// Ввод текста
        /// </summary>
        TextBox,
    }
}
