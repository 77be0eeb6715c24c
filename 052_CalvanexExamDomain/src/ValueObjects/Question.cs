/*
 * Reduced question form stored with an attempt: id, topic, answer type and its answers.
 */
using System;
using System.Collections.Generic;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class Question
    {
        public Guid Id { get; set; }
        public Guid Topic { get; set; }
        public CourseAnswerType AnswerType { get; set; }
        public ICollection<Answer> Answers { get; set; }
    }
}
