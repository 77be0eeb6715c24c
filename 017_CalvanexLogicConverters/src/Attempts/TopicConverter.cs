/*
 * Maps the topic of a question contract onto a cached topic row tied to its course. The key and
 * the filter both combine the topic's Name and UniqueId with the course's UniqueId, Version,
 * Checksum and FileName. CreateNewEntity first resolves the course through AttemptsMapper and
 * attaches it as CourseMapped. It then copies the topic's description and counts.
 */
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Logic.Converters.Attempts;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;
using System;
using System.Linq.Expressions;

namespace Calvanex.Logic.Converters.Attempts
{
    /// <summary>
    /// Converter from data contracts to cached topic.
    /// </summary>
    public class TopicConverter : CachedEntityConverter<Question, string, CachedTopicSchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TopicConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object
        /// </summary>
        public override string ExtractKey(Question source)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The key also includes the course's UniqueId, Version, Checksum and FileName, matching
            // the search filter, so a topic of another course or course version is stored apart.
            var course = source.Topic.Course;
            return $"Calvanex.Topic({source.Topic.Name},{source.Topic.UniqueId},{course.UniqueId},{course.Version},{course.Checksum},{course.FileName})";
        }

        protected override Expression<Func<CachedTopicSchema, bool>> GetEntitySearchFilter(Question source)
        {
            // The course is read once into a local that the lambda captures; the topic's Name and
            // UniqueId are read through the captured source.
            var course = source.Topic.Course;

            return topic =>
                topic.Name == source.Topic.Name &&
                topic.UniqueId == source.Topic.UniqueId &&
                topic.CourseMapped.UniqueId == course.UniqueId &&
                topic.CourseMapped.Version == course.Version &&
                topic.CourseMapped.Checksum == course.Checksum &&
                topic.CourseMapped.FileName == course.FileName;
        }

        protected override CachedTopicSchema CreateNewEntity(Question source)
        {
            // The course is resolved before the topic is built so the new topic can reference it
            // as CourseMapped.
            var topicCourse = AttemptsMapper.ResolveAndConvert<Course, CachedCourseSchema>(source.Topic.Course);

            // Description, DocumentsCount, QuestionsCount and ScormsCount are copied as given and
            // take no part in matching.
            return new CachedTopicSchema
            {
                Description = source.Topic.Description,
                DocumentsCount = source.Topic.DocumentsCount,
                Name = source.Topic.Name,
                QuestionsCount = source.Topic.QuestionsCount,
                ScormsCount = source.Topic.ScormsCount,
                UniqueId = source.Topic.UniqueId,
                CourseMapped = topicCourse,
            };
        }
    }
}
