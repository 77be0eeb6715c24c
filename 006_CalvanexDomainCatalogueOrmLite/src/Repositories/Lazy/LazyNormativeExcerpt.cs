/*
 * Represents a normative excerpt known only by its id, whose topics are loaded from the topic
 * repository on first access and then cached.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using System.Collections.Generic;
    using Entities;
    using global::Calvanex.Domain.Catalogue.Normatives;

    public class LazyNormativeExcerpt : NormativeExcerpt
    {
        private INormativeExcerptTopicRepository _topicRepository;
        private Lazy<IEnumerable<NormativeExcerptTopic>> _topics;

        public LazyNormativeExcerpt(int excerptId, INormativeExcerptTopicRepository topicRepository)
        {
            if (topicRepository == null)
                throw new ArgumentNullException("topicRepository");

            _topicRepository = topicRepository;
            _topics = new Lazy<IEnumerable<NormativeExcerptTopic>>(GetTopics);
            Id = excerptId;
        }

        /// <summary>
        /// Virtual so a subclass can change how topics are fetched; it reads Id, which the
        /// constructor sets before Topics can run this.
        /// </summary>
        protected virtual IEnumerable<NormativeExcerptTopic> GetTopics()
        {
            return _topicRepository.GetByExcerptId(Id);
        }

        public override IEnumerable<NormativeExcerptTopic> Topics
        {
            get { return _topics.Value; }
        }
    }
}
