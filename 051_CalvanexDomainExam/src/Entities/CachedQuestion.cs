/*
 * Abstract cached question with a numeric id, unique id, text, main image string and answer type.
 * Subclasses supply the topic and the answers, and each answer carries its own correctness flag.
 */
using System;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс представляет кешированный вопрос
    /// </summary>
    
    public abstract class CachedQuestion
    {
        public virtual int Id { get; set; }

        public virtual Guid UniqueId { get; set; }

        public virtual string Text { get; set; }

        public virtual string QuestionMainImg { get; set; }

        public virtual CourseAnswerType AnswerType { get; set; }

        public abstract CachedTopic Topic { get; }

        public abstract CachedAnswer[] Answers { get; }
    }
}
