/*
 * Presents a cached question schema as a CachedQuestion whose answers may be put in shuffled
 * order. The answer order is fixed once, in the constructor. Every other property forwards to the
 * schema, and the settable ones write through to it.
 */
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using System;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class ShuffledCachedQuestionWrapper : CachedQuestion
    {
        private readonly CachedQuestionSchema _questionSchema;
        public ShuffledCachedQuestionWrapper(CachedQuestionSchema questionSchema, IShuffler shuffler, bool shuffleAnswers)
        {
            if (questionSchema == null) { throw new ArgumentNullException("questionSchema"); }
            // The shuffler is required even when shuffleAnswers is false.
            if (shuffler == null) { throw new ArgumentNullException("shuffler"); }

            _questionSchema = questionSchema;

            // Shuffling happens once here, so every read of Answers returns the same order. When
            // shuffleAnswers is false, the schema's own array is exposed.
            Answers = shuffleAnswers ? shuffler.ShuffleAnswers(questionSchema).ToArray() : questionSchema.Answers;
        }



        public override int Id
        {
            get { return _questionSchema.Id; }
        }
        /// <summary>
        /// Getter-only and set only in the constructor, so the chosen order cannot change for the
        /// life of the wrapper.
        /// </summary>
        public override CachedAnswer[] Answers { get; }
        public override CachedTopic Topic
        {
            get { return _questionSchema.Topic; }
        }
        public override string Text
        {
            get { return _questionSchema.Text; }
            set { _questionSchema.Text = value; }
        }
        public override string QuestionMainImg
        {
            get { return _questionSchema.QuestionMainImg; }
            set { _questionSchema.QuestionMainImg = value; }
        }
        public override Guid UniqueId
        {
            get { return _questionSchema.UniqueId; }
            set { _questionSchema.UniqueId = value; }
        }
        public override CourseAnswerType AnswerType
        {
            get { return _questionSchema.AnswerType; }
            set { _questionSchema.AnswerType = value; }
        }
    }
}
