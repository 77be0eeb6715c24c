using System;

namespace Calvanex.Domain.Common.Content
{
    /// <summary>
    /// Предоставляет доступ к теме
    /// </summary>
    public interface ITopic
    {
        /// <summary>
        /// Id темы
        /// </summary>
        Guid UniqueId { get; }

        /// <summary>
        /// Имя темы
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Описание темы
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Количество вопросов в теме
        /// </summary>
        int QuestionsCount { get; }

        /// <summary>
        /// Количество документов в теме
        /// </summary>
        int DocumentsCount { get; }

        /// <summary>
        /// Количество Scorm в теме
        /// </summary>
        int ScormsCount { get; }

        /// <summary>
        /// Номер темы
        /// </summary>
        int Number { get; }
    }
}
