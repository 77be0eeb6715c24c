/*
 * Adapts a NormativeQuestion into a QuestionDto so it can be remapped and written like a course
 * question. Equality and hashing follow the source question's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableNormativeQuestion : AggregatableQuestion
    {
        private NormativeQuestion _question;
        /// <summary>
        /// Matches an empty paragraph holding only a newline, a tab and a non-breaking space at the
        /// very end of an answer's text. The stub strips it there, but the same paragraph anywhere
        /// else is kept.
        /// </summary>
        private const string TextRegex = "<p>\n\t&nbsp;</p>$";

        public AggregatableNormativeQuestion(AggregatableTopic topic, NormativeQuestion question)
            : base(topic)
        {
            this._question = question;
        }

        protected override QuestionDto GetQuestionStub()
        {
            var stub = new QuestionDto
            {
                Id = this._question.Id,
                Version = this._question.Version,
                Text = this._question.Text,
                Help = this._question.Help,
                AnswerType = this._question.AnswerType,
                Answers = this._question.Answers.Select(a => new CourseQuestionAnswer(a.Id, Regex.Replace(a.Text, TextRegex, string.Empty), a.IsCorrect)).ToArray(),
                Images = (Dictionary<string, string>)this._question.Images
            };

            return stub;
        }

        public override bool Equals(object obj)
        {
            var question = obj as AggregatableNormativeQuestion;
            if (question == null) return false;
            return question._question.Id.Equals(this._question.Id);
        }

        public override int GetHashCode()
        {
            return this._question.Id.GetHashCode();
        }
    }
}
