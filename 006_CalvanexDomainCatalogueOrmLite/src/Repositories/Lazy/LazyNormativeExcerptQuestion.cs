/*
 * A question whose topic is looked up from the topic repository by id on the first read of Topic,
 * with the result then cached.
 */
using System;

using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    class LazyNormativeExcerptQuestion : NormativeExcerptQuestion
    {
        private readonly INormativeExcerptTopicRepository _topicRepository;
        private readonly Lazy<NormativeExcerptTopic> _getTopic;

        private readonly int _topicId;

        public LazyNormativeExcerptQuestion(INormativeExcerptTopicRepository topicRepository, int topicId)
        {
            if (topicRepository == null)
            {
                throw new ArgumentNullException("topicRepository");
            }

            _topicRepository = topicRepository;

            // The Lazy is created before _topicId is assigned. This is fine because GetTopic runs
            // only when Value is first read, after the constructor has finished.
            _getTopic = new Lazy<NormativeExcerptTopic>(GetTopic);
            _topicId = topicId;
        }

        /// <summary>
        /// Whatever the repository returns on the first read, including null, is cached and
        /// returned by every later read.
        /// </summary>
        public override NormativeExcerptTopic Topic
        {
            get
            {
                return _getTopic.Value;
            }
        }

        private NormativeExcerptTopic GetTopic()
        {
            return _topicRepository.GetById(_topicId);
        }
    }
}
