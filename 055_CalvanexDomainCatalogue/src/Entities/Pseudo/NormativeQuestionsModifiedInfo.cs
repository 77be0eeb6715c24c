using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// ContainerItemIds is not initialized and may be null. The three totals are independent
    /// counters that start at zero.
    /// </summary>
    public class NormativeQuestionsModifiedInfo
    {
        /// <summary>
        /// Id "веток" курсов созданных из нормативов из отрывков которых были просто перемещены вопросы
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> ContainerItemIds { get; set; }

        /// <summary>
        /// Общее количество добавленных вопросов
        /// </summary>
        public int TotalQuestionsAdded { get; set; }

        /// <summary>
        /// Общее количество удаленных вопросов
        /// </summary>
        public int TotalQuestionsRemoved { get; set; }

        /// <summary>
        /// Общее количество перемещенных вопросов
        /// </summary>
        public int TotalQuestionsMoved { get; set; }
    }
}
