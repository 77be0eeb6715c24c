/*
 * Adapts a persisted PrepareOnTopicAttemptSchema to the PrepareOnTopicAttempt domain type. Each
 * property forwards to the schema, and the wrapper adds the attempt's Topic. Setters write through
 * to the schema and keep nothing locally. Site and TopicsState are computed on first read and
 * cached. With no nodes repository, the constructor fixes the site to CurrentNodeSite instead of
 * wrapping the mapped site.
 */
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class PrepareOnTopicAttemptWrapper : PrepareOnTopicAttempt
    {
        private PrepareOnTopicAttemptSchema _attemptSchema;
        private Site _attemptSite;
        /// <summary>
        /// Filled once on the first TopicsState read and reused afterwards.
        /// </summary>
        private IEnumerable<CachedPrepareTopic> _topicStates;

        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Passes no repository, so Site will always be CurrentNodeSite.
        /// </summary>
        public PrepareOnTopicAttemptWrapper(PrepareOnTopicAttemptSchema attemptSchema) : this(attemptSchema, null) { }

        public PrepareOnTopicAttemptWrapper(PrepareOnTopicAttemptSchema attemptSchema, INodesRepository nodesRepository)
        {
            // A null schema throws InvalidOperationException carrying the parameter name as its
            // message.
            if (attemptSchema == null) { throw new InvalidOperationException("attemptSchema"); }
            // Presetting the site keeps the Site getter from wrapping with a null repository.
            if (nodesRepository == null) { _attemptSite = new CurrentNodeSite(); }

            _attemptSchema = attemptSchema;
            _nodesRepository = nodesRepository;
        }



        private IEnumerable<CachedPrepareTopic> CreateTopicStates()
        {
            // ToList builds the wrappers once, so later enumerations return the same objects.
            return _attemptSchema.TopicsStateMapped.Select(r => { return new CachedPrepareTopicWrapper(r); }).ToList();
        }

        public override Site Site
        {
            get
            {
                // Wraps the mapped site once; later reads return the cached value.
                if (_attemptSite == null) { _attemptSite = SiteWrapHelper.Wrap(_attemptSchema.SiteMapped, _nodesRepository); }
                return _attemptSite;
            }
        }
        public override AttemptType AttemptType
        {
            get { return _attemptSchema.AttemptType; }
        }
        public override CachedEmployee Employee
        {
            get { return _attemptSchema.EmployeeMapped; }
        }
        public override DateTime? FinishTime
        {
            get { return _attemptSchema.FinishTime; }
            set { _attemptSchema.FinishTime = value; }
        }
        public override CachedGroup Group
        {
            get { return _attemptSchema.GroupMapped; }
        }
        public override Guid Id
        {
            get { return _attemptSchema.Id; }
            set { _attemptSchema.Id = value; }
        }
        public override bool IsFinished
        {
            get { return _attemptSchema.IsFinished; }
            set { _attemptSchema.IsFinished = value; }
        }
        public override DateTime StartTime
        {
            get { return _attemptSchema.StartTime; }
            set { _attemptSchema.StartTime = value; }
        }
        public override int? MistakesCount
        {
            get { return _attemptSchema.MistakesCount; }
            set { _attemptSchema.MistakesCount = value; }
        }
        public override AttemptSettings Settings
        {
            get { return _attemptSchema.Settings; }
            set { _attemptSchema.Settings = value; }
        }
        public override IEnumerable<AttemptQuestionTask> Tasks
        {
            get { return _attemptSchema.TasksMapped; }
        }
        public override CachedCourse Test
        {
            get { return _attemptSchema.TestMapped; }
        }
        public override IEnumerable<CachedPrepareTopic> TopicsState
        {
            get
            {
                // Built on first access, so later changes to the schema's topic collection do not
                // show up here.
                if (_topicStates == null) { _topicStates = CreateTopicStates(); }

                return _topicStates;
            }
        }
        /// <summary>
        /// Read-only and unique to the topic variant; it returns the schema's mapped topic.
        /// </summary>
        public override CachedTopic Topic
        {
            get
            {
                return _attemptSchema.TopicMapped;
            }
        }
    }
}
