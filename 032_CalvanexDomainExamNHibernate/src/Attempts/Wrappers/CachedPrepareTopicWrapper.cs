/*
 * Exposes a stored prepare-topic result as a CachedPrepareTopic by forwarding every property to
 * the wrapped PrepareTopicResultSchema, so nothing is copied and each write lands directly on the
 * schema objects. Topic fields such as Id, Name, UniqueId and the three counts read and write the
 * result's TopicMapped object. State is the one exception and reads and writes TopicState on the
 * result itself.
 */
using System;
using Calvanex.Domain.Common.Prepare;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class CachedPrepareTopicWrapper : CachedPrepareTopic
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards, so the getters don't check it; a
        /// null TopicMapped would still make the topic properties throw NullReferenceException.
        /// </summary>
        PrepareTopicResultSchema _resultSchema;

        public CachedPrepareTopicWrapper(PrepareTopicResultSchema resultSchema)
        {
            if (resultSchema == null)
                throw new ArgumentNullException(nameof(resultSchema));

            _resultSchema = resultSchema;
        }

        public override string Description
        {
            get => _resultSchema.TopicMapped.Description;
            set => _resultSchema.TopicMapped.Description = value;
        }

        public override int Id
        {
            get => _resultSchema.TopicMapped.Id;
            set => _resultSchema.TopicMapped.Id = value;
        }

        public override string Name
        {
            get => _resultSchema.TopicMapped.Name;
            set => _resultSchema.TopicMapped.Name = value;
        }

        /// <summary>
        /// Unlike the other properties, State lives on the result schema, not on TopicMapped.
        /// </summary>
        public override PrepareState State
        {
            get => _resultSchema.TopicState;
            set => _resultSchema.TopicState = value;
        }

        public override Guid UniqueId
        {
            get => _resultSchema.TopicMapped.UniqueId;
            set => _resultSchema.TopicMapped.UniqueId = value;
        }

        public override int DocumentsCount
        {
            get => _resultSchema.TopicMapped.DocumentsCount;
            set => _resultSchema.TopicMapped.DocumentsCount = value;
        }

        public override int ScormsCount
        {
            get => _resultSchema.TopicMapped.ScormsCount;
            set => _resultSchema.TopicMapped.ScormsCount = value;
        }

        public override int QuestionsCount
        {
            get => _resultSchema.TopicMapped.QuestionsCount;
            set => _resultSchema.TopicMapped.QuestionsCount = value;
        }
    }
}
