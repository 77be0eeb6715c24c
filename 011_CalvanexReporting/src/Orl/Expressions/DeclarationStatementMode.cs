using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    /// <summary>
    /// Режим действия для утверждений
    /// </summary>
    [Flags]
    public enum DeclarationStatementMode
    {
        /// <summary>
        /// Отсутствует
        /// </summary>
        None = 0,

        /// <summary>
        /// По умолчанию
        /// </summary>
        Default = 1,

        /// <summary>
        /// Выбрать из возможных среди глобальных данных с таким же именем
        /// </summary>
        SelectOthersWithSameName = 2,

        /// <summary>
        /// Выбрать из возможных среди глобальных данных курсы разных версий
        /// </summary>
        SelectDifferentVersionCourses = 3,

        /// <summary>
        /// Не требует разрешения всех обязательных связей
        /// </summary>
        NotRequired = 4,

        /// <summary>
        /// Переопределить режим обязательных связей на Единственная
        /// </summary>
        ForceSingleRequired = 5

    }
}
