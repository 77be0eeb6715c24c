/*
 * Supplies a question in memory from a normative question rather than reading it from a package.
 * It builds a stub from the normative data and is identified by the normative id.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableNormativeQuestion : AggregatableQuestion
    {
        private NormativeQuestion _question;

        public AggregatableNormativeQuestion(AggregatableTopic topic, NormativeQuestion question) 
            : base(topic)
        {
            this._question = question;
        }

        /// <summary>
        /// Image links in a normative question carry the normative's version, not the new one.
        /// </summary>
        protected override Regex GetOldPrefixRegex(Guid oldId)
        {
            // For normative id N at version 2, the pattern matches "QuestionImages/N/2" and
            // "NormativeImages/N/2".
            return new Regex(string.Format("(QuestionImages|NormativeImages)/{0}/{1}", oldId, _question.Version));
        }

        protected override QuestionStub GetQuestionStub()
        {
            // A fresh stub is built on each call. Answers and the images map are assigned by
            // reference, so the stub shares them with the normative question.
            var newQuestion = new QuestionStub();
            newQuestion.Id = _question.Id;
            newQuestion.Version = _question.Version;
            newQuestion.Text = _question.Text;
            newQuestion.Help = _question.Help;
            newQuestion.AnswerType = _question.AnswerType;
            newQuestion.Answers = _question.Answers;
            // The cast requires Images to be a Dictionary<string, string> instance; any other
            // dictionary type throws InvalidCastException.
            newQuestion.Images = (Dictionary<string, string>) _question.Images;
            return newQuestion;
        }

        public override bool Equals(object obj)
        {
            // Compares by normative id only, so two wrappers of the same normative question are
            // equal even in different topics.
            var other = obj as AggregatableNormativeQuestion;
            if (other == null)
                return false;
            return other._question.Id.Equals(_question.Id);
        }

        public override int GetHashCode()
        {
            return _question.Id.GetHashCode();
        }
    }
}
