namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// Политика блокировки элементов каталога
    /// </summary>
    public enum CatalogueLockingPolicy
    {
        /// <summary>
        /// Не блокировать
        /// </summary>
        NoLocking = 0,
        /// <summary>
        /// Блокировать курсы, имеющие невыполненные тесты
        /// </summary>
        NoTickets = 1,
        /// <summary>
        /// Блокировать курсы, имеющие невыполненные тесты, скормы
        /// </summary>
        NoTicketsAndScorms = 2,
        /// <summary>
        /// Без темы - без блокировки
        /// Блокировать темы, не имеющие вопросов для выполнения теста или не имеющие вопросов для обучения
        /// </summary>
        NoQuestions = 3,
        LockDependentAndReadyForExamTest = 4
    }
}
