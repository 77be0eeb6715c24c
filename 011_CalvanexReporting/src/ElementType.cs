namespace Calvanex.Reporting
{
    /// <summary>
    /// Member values are implicit, so reordering or inserting members changes their numbers.
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Поле выбора с автодополнением
        /// </summary>
        Autocomplete,

        /// <summary>
        /// Поле выбора с виртуальной прокруткой
        /// </summary>
        VirtualScroll,

        /// <summary>
        /// Поле выбора даты
        /// </summary>
        Datepicker,

        /// <summary>
        /// Чекбокс
        /// </summary>
        Checkbox,
        
        /// <summary>
        /// Ввод текста
        /// </summary>
        Input,
        
        /// <summary>
        /// Таблица
        /// </summary>
        Table
    }
}
