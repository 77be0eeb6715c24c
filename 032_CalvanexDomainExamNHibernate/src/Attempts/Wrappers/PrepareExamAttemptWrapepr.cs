/*
 * Presents a stored preparation attempt as a PrepareExamAttempt. It forwards reads and writes of
 * times, flags, MistakesCount, Settings and Id straight to the PrepareExamAttemptSchema. Employee,
 * Group, Test, Ticket and Tasks are exposed as the schema's mapped objects. Only Site is derived:
 * it is built from the schema's site through SiteWrapHelper on first read and then kept.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class PrepareExamAttemptWrapepr : PrepareExamAttempt
    {
        private readonly PrepareExamAttemptSchema _attemptSchema;
        private Site _attemptSite;
        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Passes a null repository, so a wrapper made this way always reports a CurrentNodeSite
        /// and never reads the schema's site.
        /// </summary>
        public PrepareExamAttemptWrapepr(PrepareExamAttemptSchema attemptSchema) : this(attemptSchema, null)
        {
        }

        public PrepareExamAttemptWrapepr(PrepareExamAttemptSchema attemptSchema, INodesRepository nodesRepository)
        {
            // A null schema throws InvalidOperationException whose message is the parameter name.
            if (attemptSchema == null)
                throw new InvalidOperationException(nameof(attemptSchema));

            // Presetting the site keeps the Site getter from calling SiteWrapHelper.Wrap, which
            // would throw ArgumentNullException for the null repository.
            if (nodesRepository == null)
                _attemptSite = new CurrentNodeSite();

            _attemptSchema = attemptSchema;
            _nodesRepository = nodesRepository;
        }

        public override AttemptType AttemptType => _attemptSchema.AttemptType;

        public override CachedEmployee Employee => _attemptSchema.EmployeeMapped;

        public override DateTime? FinishTime
        {
            get => _attemptSchema.FinishTime;
            set => _attemptSchema.FinishTime = value;
        }

        /// <summary>
        /// Built once on first read. Later changes to SiteMapped aren't reflected.
        /// </summary>
        public override Site Site
        {
            get
            {
                if (_attemptSite == null)
                    _attemptSite = SiteWrapHelper.Wrap(_attemptSchema.SiteMapped, _nodesRepository);
                return _attemptSite;
            }
        }

        public override CachedGroup Group => _attemptSchema.GroupMapped;

        public override Guid Id
        {
            get => _attemptSchema.Id;
            set => _attemptSchema.Id = value;
        }

        public override bool IsFinished
        {
            get => _attemptSchema.IsFinished;
            set => _attemptSchema.IsFinished = value;
        }

        public override bool IsPassed
        {
            get => _attemptSchema.IsPassed;
            set => _attemptSchema.IsPassed = value;
        }

        public override DateTime StartTime
        {
            get => _attemptSchema.StartTime;
            set => _attemptSchema.StartTime = value;
        }

        public override int? MistakesCount
        {
            get => _attemptSchema.MistakesCount;
            set => _attemptSchema.MistakesCount = value;
        }

        public override AttemptSettings Settings
        {
            get => _attemptSchema.Settings;
            set => _attemptSchema.Settings = value;
        }

        public override IEnumerable<AttemptQuestionTask> Tasks => _attemptSchema.TasksMapped;

        public override CachedCourse Test => _attemptSchema.TestMapped;

        public override CachedTicket Ticket => _attemptSchema.TicketMapped;
    }
}
