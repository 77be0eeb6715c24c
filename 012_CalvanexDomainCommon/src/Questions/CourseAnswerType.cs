namespace Calvanex.Domain.Common.Questions
{
    /// <summary>
    /// Тип задания (ответа)
    /// </summary>
    public enum CourseAnswerType
    {
        /// <summary>
        /// Одиночное
        /// </summary>
        Single = 0,

        /// <summary>
        /// Множественное
        /// </summary>
        Multiple = 1,

        /// <summary>
        /// Сортируемое
        /// </summary>
        Sorted = 2,

        /// <summary>
        /// На соответсвтвие
        /// </summary>
        Matched = 3,

        /// <summary>
        /// Письменное
        /// </summary>
        HandWritten = 4
    }
}
