/*
 * Adapts a persisted PrepareOnCourseAttemptSchema to the PrepareOnCourseAttempt domain type by
 * forwarding properties to the schema. Getters read schema values and setters write straight to
 * it, so changes made through the wrapper land on the schema object. Site and TopicsState are
 * built on first read and then cached in fields. The site comes from the nodes repository when one
 * is given. Without one, the constructor fixes the site to CurrentNodeSite.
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
    public class PrepareOnCourseAttemptWrapper : PrepareOnCourseAttempt
    {
        /// <summary>
        /// Every forwarded property reads or writes this object; the constructor refuses null.
        /// </summary>
        private PrepareOnCourseAttemptSchema _attemptSchema;
        /// <summary>
        /// Set in the constructor when no repository is given; otherwise filled on the first Site
        /// read.
        /// </summary>
        private Site _attemptSite;
        /// <summary>
        /// Topic state wrappers, built once on the first TopicsState read.
        /// </summary>
        private IEnumerable<CachedPrepareTopic> _topicStates;

        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Passes no repository, so Site will always be CurrentNodeSite.
        /// </summary>
        public PrepareOnCourseAttemptWrapper(PrepareOnCourseAttemptSchema attemptSchema) : this(attemptSchema, null) { }

        public PrepareOnCourseAttemptWrapper(PrepareOnCourseAttemptSchema attemptSchema, INodesRepository nodesRepository)
        {
            // A null schema throws InvalidOperationException carrying the parameter name as its
            // message.
            if (attemptSchema == null) { throw new InvalidOperationException("attemptSchema"); }
            // Presetting the site means the Site getter never calls SiteWrapHelper with a null
            // repository.
            if (nodesRepository == null) { _attemptSite = new CurrentNodeSite(); }

            _attemptSchema = attemptSchema;
            _nodesRepository = nodesRepository;
        }



        private IEnumerable<CachedPrepareTopic> CreateTopicStates()
        {
            // ToList builds the wrappers once, so repeated enumeration of TopicsState reuses the
            // same wrapper objects instead of creating new ones each time.
            return _attemptSchema.TopicsStateMapped.Select(r => { return new CachedPrepareTopicWrapper(r); }).ToList();
        }

        public override Site Site
        {
            get
            {
                // Wraps the schema's mapped site with the repository only on the first read; later
                // reads return the cached object.
                if (_attemptSite == null) { _attemptSite = SiteWrapHelper.Wrap(_attemptSchema.SiteMapped, _nodesRepository); }
                return _attemptSite;
            }
        }
        public override AttemptType AttemptType
        {
            get
            {
                return _attemptSchema.AttemptType;
            }
        }
        /// <summary>
        /// Employee, Group, Tasks and Test have no setters; they expose the schema's mapped members
        /// directly.
        /// </summary>
        public override CachedEmployee Employee
        {
            get
            {
                return _attemptSchema.EmployeeMapped;
            }
        }
        public override DateTime? FinishTime
        {
            get
            {
                return _attemptSchema.FinishTime;
            }
            set
            {
                // Like the other setters, this keeps no copy in the wrapper; the value exists only
                // on the schema.
                _attemptSchema.FinishTime = value;
            }
        }
        public override CachedGroup Group
        {
            get
            {
                return _attemptSchema.GroupMapped;
            }
        }
        public override Guid Id
        {
            get
            {
                return _attemptSchema.Id;
            }
            set
            {
                _attemptSchema.Id = value;
            }
        }
        public override bool IsFinished
        {
            get
            {
                return _attemptSchema.IsFinished;
            }
            set
            {
                _attemptSchema.IsFinished = value;
            }
        }
        public override DateTime StartTime
        {
            get
            {
                return _attemptSchema.StartTime;
            }
            set
            {
                _attemptSchema.StartTime = value;
            }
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
        /// <summary>
        /// The two percentage properties exist only on the course variant and pass through to the
        /// schema unchanged.
        /// </summary>
        public override double AllowedMistakesPercent
        {
            get { return _attemptSchema.AllowedMistakesPercent; }
            set { _attemptSchema.AllowedMistakesPercent = value; }
        }
        public override double QuestionsFromTopicPercent
        {
            get { return _attemptSchema.QuestionsFromTopicPercent; }
            set { _attemptSchema.QuestionsFromTopicPercent = value; }
        }
        public override IEnumerable<AttemptQuestionTask> Tasks
        {
            get
            {
                return _attemptSchema.TasksMapped;
            }
        }
        public override CachedCourse Test
        {
            get
            {
                return _attemptSchema.TestMapped;
            }
        }
        public override IEnumerable<CachedPrepareTopic> TopicsState
        {
            get
            {
                // The first read wraps every mapped topic state. After that, the same list is
                // returned even if the schema's collection changes later.
                if (_topicStates == null) { _topicStates = CreateTopicStates(); }

                return _topicStates;
            }
        }
    }
}
