/*
 * Maps a question task contract onto a cached question with its answers. A question is identified
 * by its own UniqueId together with its course's UniqueId, Version, Checksum and FileName. Both
 * the text key and the database filter use this identity. CreateNewEntity resolves the topic
 * through AttemptsMapper from the question, then builds the question and one answer row per
 * contract answer, each pointing back at the question.
 */
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Linq;
using System.Linq.Expressions;
using DataModel = Calvanex.Service.Contract.SyncService.Attempts;

namespace Calvanex.Logic.Converters.Attempts
{
    /// <summary>
    /// Converter class.
    /// </summary>
    public class QuestionConverter : CachedEntityConverter<DataModel.QuestionTask, string, CachedQuestionSchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public QuestionConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object.
        /// </summary>
        public override string ExtractKey(DataModel.QuestionTask source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The key combines the question's UniqueId with the owning course's UniqueId, Version,
            // Checksum and FileName, matching the search filter.
            var course = source.Question.Topic.Course;
            return $"Calvanex.Question({source.Question.UniqueId},{course.UniqueId},{course.Version},{course.Checksum},{course.FileName})";
        }

        protected override Expression<Func<CachedQuestionSchema, bool>> GetEntitySearchFilter(DataModel.QuestionTask source)
        {
            // The course fields are read into locals so the expression compares against their
            // values; the question's UniqueId is still read from source inside the lambda.
            var courseGuid = source.Question.Topic.Course.UniqueId;
            var courseVersion = source.Question.Topic.Course.Version;
            var courseChecksum = source.Question.Topic.Course.Checksum;
            var courseFileName = source.Question.Topic.Course.FileName;

            // The topic's own fields are not compared; only the course reached through
            // TopicMapped.CourseMapped is.
            return question =>
                question.UniqueId == source.Question.UniqueId &&
                question.TopicMapped.CourseMapped.UniqueId == courseGuid &&
                question.TopicMapped.CourseMapped.Version == courseVersion &&
                question.TopicMapped.CourseMapped.Checksum  == courseChecksum &&
                question.TopicMapped.CourseMapped.FileName == courseFileName;
        }

        protected override CachedQuestionSchema CreateNewEntity(DataModel.QuestionTask source)
        {            
            // The topic is resolved from the whole question, since the topic mapping takes a
            // Question as its source.
            var topic = AttemptsMapper.ResolveAndConvert<DataModel.Question, CachedTopicSchema>(source.Question);

            // AllowMultiple true gives CourseAnswerType.Multiple; false gives Single.
            var question = new CachedQuestionSchema
            {
                AnswerType = source.Question.AllowMultiple ? CourseAnswerType.Multiple : CourseAnswerType.Single,
                Text = source.Question.Text,
                UniqueId = source.Question.UniqueId,
                TopicMapped = topic,
            };

            // Answers are built after the question exists so each can set QuestionMapped to it;
            // three contract answers give three CachedAnswerSchema rows in the same order.
            question.AnswersMapped = source.Question.Answers.Select(a =>
                new CachedAnswerSchema
                {
                    IsCorrect = a.IsCorrect,
                    Number = a.Number,
                    Text = a.Text,
                    QuestionMapped = question,
                }).ToList();

            return question;
        }
    }
}
