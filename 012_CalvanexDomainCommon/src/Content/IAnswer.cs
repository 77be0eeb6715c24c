using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Common.Content
{
    /// <summary>
    /// Предоставляет доступ к ответу задания
    /// </summary>
    public interface IAnswer
    {
        /// <summary>
        /// Id ответа
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Является ли ответ правильным
        /// </summary>
        bool IsCorrect { get; set; }

        /// <summary>
        /// Текст ответа
        /// </summary>
        string Text { get; set; }
    }
}
