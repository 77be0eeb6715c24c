/*
 * Finds or creates the cached database row for a course topic within a cached course. Lookups go
 * through a repository, either one created from the factory or one the caller passes in. Inserts
 * go through a separate optimistic-lock repository, and the row is then read back. The static
 * helper finds a topic by its Id alone.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    using Calvanex.Courses;
    using Calvanex.Domain.Exam.Entities;
    using Calvanex.Domain.Exam.NHibernate.Repositories;
    using Calvanex.Domain.Exam.NHibernate.Schema;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using System;
    using System.Linq;

    public class CachedTopicFactory
    {
        private readonly IRepositoryFactory _repoFactory;
        private readonly IOptimisticLockDisconnectedCachedTopicSchemaRepository _optimisticLockDisconnectedCachedTopicSchemaRepository;

        public CachedTopicFactory(
            IRepositoryFactory repoFactory,
            IOptimisticLockDisconnectedCachedTopicSchemaRepository optimisticLockDisconnectedCachedTopicSchemaRepository)
        {
            this._repoFactory = repoFactory;
            this._optimisticLockDisconnectedCachedTopicSchemaRepository = optimisticLockDisconnectedCachedTopicSchemaRepository;
        }

        public CachedTopicSchema GetOrCreateCachedTopic(
            CourseTopic topic,
            CachedCourseSchema cachedCourse)
        {
            var topicRepository = this._repoFactory.CreateFor<CachedTopicSchema, int>();
            // Creates the repository and hands it to the overload below, so both overloads share
            // one lookup and insert path.
            return GetOrCreateCachedTopic(topicRepository, topic, cachedCourse);
        }

        public CachedTopicSchema GetOrCreateCachedTopic(
            IRepository<CachedTopicSchema, int> topicRepository,
            CourseTopic topic,
            CachedCourseSchema cachedCourse)
        {
            // The Ids are copied into locals, so the query lambdas compare against plain values
            // instead of reading through the topic and course objects.
            var uniqueId = topic.Id;
            var courseId = cachedCourse.Id;
            // The key is topic Id plus course Id, so one topic Id used under two cached courses
            // gets two rows.
            var cachedTopic = topicRepository.FirstOrDefault(t => t.UniqueId == uniqueId && t.CourseMapped.Id == courseId);
            if (cachedTopic != null)
            {
                return cachedTopic;
            }

            cachedTopic = new CachedTopicSchema
            {
                UniqueId = topic.Id,
                Name = topic.Name,
                Description = topic.Description,
                CourseMapped = cachedCourse,
                QuestionsCount = topic.Questions.Count,
                DocumentsCount = topic.Documents.Count + topic.PdfDocuments.Count,
                ScormsCount = topic.Scorms.Count,
            };
            this._optimisticLockDisconnectedCachedTopicSchemaRepository.Insert(cachedTopic);
            // Reads the inserted row back through the query repository rather than returning the
            // local instance.
            cachedTopic = topicRepository.FirstOrDefault(t => t.UniqueId == uniqueId && t.CourseMapped.Id == courseId);
            return cachedTopic;
        }

        /// <summary>
        /// Ignores the course, so if a topic Id is cached under several courses, this returns
        /// whichever match FirstOrDefault yields.
        /// </summary>
        public static CachedTopicSchema GetCachedTopic(IRepository<CachedTopicSchema, int> topicRepo, Guid uniqueId)
        {
            return topicRepo.FirstOrDefault(t => t.UniqueId == uniqueId);
        }
    }
}
