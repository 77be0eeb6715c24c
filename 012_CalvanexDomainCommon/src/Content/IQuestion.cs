using System;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Common.Content
{
    /// <summary>
    /// Предоставляет доступ к заданию
    /// </summary>
    public interface IQuestion
    {
        /// <summary>
        /// Id задания
        /// </summary>
        Guid UniqueId { get; }

        /// <summary>
        /// Номер задания
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Текст задания
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Помощь к заданию
        /// </summary>
        string Help { get; }

        /// <summary>
        /// Основное изображение задания
        /// </summary>
        string QuestionMainImg { get; set; }

        /// <summary>
        /// Тип задания
        /// </summary>
        CourseAnswerType AnswerType { get; }

        /// <summary>
        /// Можно ли выбрать несколько вариантов ответа
        /// </summary>
        bool AllowMultiple { get; }

        /// <summary>
        /// Ответы на задание
        /// </summary>
        IAnswer[] Answers { get; }
    }
}
