namespace Calvanex.Domain.Common.Prepare
{
    /// <summary>
    /// Состояние темы
    /// </summary>
    public enum PrepareState
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        Unkonwn = 1,

        /// <summary>
        /// Пройдена
        /// </summary>
        Passed = 2,

        /// <summary>
        /// Не пройдена
        /// </summary>
        Failed = 3,
    }
}
