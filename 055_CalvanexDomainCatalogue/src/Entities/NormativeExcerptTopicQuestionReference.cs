using System;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ссылается на вопрос нормативов
    /// </summary>
    public abstract class NormativeExcerptTopicQuestionReference
    {
        /// <summary>
        /// QuestionId is set once here, and the protected setter keeps outside callers from
        /// changing it.
        /// </summary>
        public NormativeExcerptTopicQuestionReference(Guid questionId)
        {
            QuestionId = questionId;
        }

        /// <summary>
        /// Id вопроса
        /// </summary>
        public virtual Guid QuestionId { get; protected set; }

        /// <summary>
        /// Файл нормативов с вопросом
        /// </summary>
        public abstract Normative Normative { get; }
    }
}
