/*
 * Presents a stored exam attempt as an ExamAttempt. Most members read and write straight through
 * to the ExamAttemptSchema, so changes land on the schema itself. A few values are derived on
 * first read and then kept in the wrapper. These are the Site, built by SiteWrapHelper from the
 * schema's site and the node repository, and the ExamAreas and RegistryNumbers collections, parsed
 * from JSON strings on the schema. ConcreteEmployeeId and EmployeeFullName are assigned once in
 * the constructor from the schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class ExamAttemptWrapepr : ExamAttempt
    {
        private Site _attemptSite;
        private readonly ExamAttemptSchema _attemptSchema;
        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Without a node repository the site is fixed to CurrentNodeSite up front, so the Site
        /// getter never reaches SiteWrapHelper.Wrap, which throws on a null repository.
        /// EmployeeMapped must be non-null here, because ToString is called on it.
        /// </summary>
        public ExamAttemptWrapepr(ExamAttemptSchema attemptSchema, INodesRepository nodesRepository = null)
        {
            if (attemptSchema == null)
                throw new ArgumentNullException(nameof(attemptSchema));

            if (nodesRepository == null)
                _attemptSite = new CurrentNodeSite();

            _attemptSchema = attemptSchema;
            _nodesRepository = nodesRepository;

            ConcreteEmployeeId = attemptSchema.ConcreteEmployeeId;
            EmployeeFullName = attemptSchema.EmployeeMapped.ToString();
        }

        public override AttemptType AttemptType => _attemptSchema.AttemptType;

        public override CachedEmployee Employee => _attemptSchema.EmployeeMapped;

        public override DateTime? FinishTime
        {
            get => _attemptSchema.FinishTime;
            set => _attemptSchema.FinishTime = value;
        }

        /// <summary>
        /// Built on first read and kept, so later changes to the schema's SiteMapped are not picked
        /// up.
        /// </summary>
        public override Site Site => _attemptSite ?? (_attemptSite = SiteWrapHelper.Wrap(_attemptSchema.SiteMapped, _nodesRepository));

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

        public override KnowledgeControlReason KnowledgeControlReason
        {
            get => _attemptSchema.KnowledgeControlReason;
            set => _attemptSchema.KnowledgeControlReason = value;
        }

        public override CachedExamResponsible ResponsiblePersone => _attemptSchema.ResponsiblePersoneMapped;

        /// <summary>
        /// Parsed from the schema's ExamAreas JSON string on first read and kept. There is no
        /// setter, so the cached collection and the schema string can drift apart if either is
        /// changed later.
        /// </summary>
        public override ICollection<string> ExamAreas => _examAreas ?? (_examAreas = JsonSerializer.DeserializeFromString<ICollection<string>>(_attemptSchema.ExamAreas));
        /// <summary>
        /// Same lazy parse-and-keep pattern, here reading the schema's RegistryNumber string.
        /// </summary>
        public override ICollection<string> RegistryNumbers => _registryNumbers ?? (_registryNumbers = JsonSerializer.DeserializeFromString<ICollection<string>>(_attemptSchema.RegistryNumber));
        
        private ICollection<string> _examAreas;
        private ICollection<string> _registryNumbers;
        public override AttemptSettings Settings
        {
            get => _attemptSchema.Settings;
            set => _attemptSchema.Settings = value;
        }

        public override DateTime StartTime
        {
            get => _attemptSchema.StartTime;
            set => _attemptSchema.StartTime = value;
        }

        /// <summary>
        /// Returns the schema's mapped tasks directly rather than a copy.
        /// </summary>
        public override IEnumerable<AttemptQuestionTask> Tasks => _attemptSchema.TasksMapped;

        public override CachedCourse Test => _attemptSchema.TestMapped;

        public override CachedTicket Ticket => _attemptSchema.TicketMapped;

        public override int? MistakesCount
        {
            get => _attemptSchema.MistakesCount;
            set => _attemptSchema.MistakesCount = value;
        }

        public override bool? ProctoringStatus
        {
            get => _attemptSchema.ProctoringStatus;
            set => _attemptSchema.ProctoringStatus = value;
        }

        public override int? ProctoringScore
        {
            get => _attemptSchema.ProctoringScore;
            set => _attemptSchema.ProctoringScore = value;
        }

        public override string ProctoringReportLink
        {
            get => _attemptSchema.ProctoringReportLink;
            set => _attemptSchema.ProctoringReportLink = value;
        }

        public override string ProctoringMetrics
        {
            get => _attemptSchema.ProctoringMetrics;
            set => _attemptSchema.ProctoringMetrics = value;
        }

        public override string ExamPhotoFixationUrl
        {
            get => _attemptSchema.ExamPhotoFixationUrl;
            set => _attemptSchema.ExamPhotoFixationUrl = value;
        }

        /// <summary>
        /// Builds a new list on every read by casting each of the employee's mapped positions, so
        /// adding or removing items in the returned list leaves the schema's list unchanged.
        /// </summary>
        public override ICollection<CachedEmployeePosition> EmployeePositions => _attemptSchema.EmployeeMapped.PositionsListMapped.Select(x => (CachedEmployeePosition)x).ToList();

        public override string IpAddress
        {
            get => _attemptSchema.IpAddress;
            set => _attemptSchema.IpAddress = value;
        }
    }
}
