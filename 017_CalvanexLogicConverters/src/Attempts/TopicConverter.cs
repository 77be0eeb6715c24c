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

            // Neither the key nor the filter includes the course. A topic with the same Name and
            // UniqueId under another course or course version resolves to the same stored topic.
            return $"Calvanex.Topic({source.Topic.Name},{source.Topic.UniqueId})";
        }

        protected override Expression<Func<CachedTopicSchema, bool>> GetEntitySearchFilter(Question source)
        {
            return topic =>
                topic.Name == source.Topic.Name &&
                topic.UniqueId == source.Topic.UniqueId;
        }

        protected override CachedTopicSchema CreateNewEntity(Question source)
        {
            // The course is converted through the mapper from source.Topic.Course before the topic
            // is built, so the new topic refers to its course. A null Topic throws here.
            var topicCourse = AttemptsMapper.ResolveAndConvert<Course, CachedCourseSchema>(source.Topic.Course);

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
