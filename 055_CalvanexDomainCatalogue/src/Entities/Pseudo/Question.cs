/*
 * A plain question: id, ordinal number, text, help, main image, answer type, a multiple-answer
 * flag and an array of answers.
 */
using System;
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class Question : IQuestion
    {
        public virtual Guid UniqueId { get; set; }

        public virtual int Number { get; set; }

        public virtual String Text { get; set; }

        public virtual String Help { get; set; }

        public virtual String QuestionMainImg { get; set; }

        /// <summary>
        /// AnswerType is not virtual, unlike the other properties, so a derived class cannot
        /// override it.
        /// </summary>
        public CourseAnswerType AnswerType { get; set; }

        public virtual bool AllowMultiple { get; set; }

        public virtual IAnswer[] Answers { get; set; }
    }
}
