/*
 * Non-persisted test question for display, with its content, main image, answer type, answered
 * flag and answer options.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class TestQuestion
    {
        public string Content { get; set; }
        public String QuestionMainImg { get; set; }
        public bool IsAnswered { get; set; }
        public Guid Id { get; set; }
        public CourseAnswerType AnswerType { get; set; }
        public List<Answer> Answers { get; set; }
    }
}
