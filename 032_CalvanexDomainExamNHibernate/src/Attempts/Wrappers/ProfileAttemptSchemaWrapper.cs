/*
 * Presents a stored profile attempt as a ProfileAttempt. Most members forward to the
 * ProfileAttemptSchema, while several values are derived on first read and then cached in the
 * wrapper. The Site is wrapped from the schema's site. ExamAreas and RegistryNumbers are parsed
 * from JSON strings on the schema. Test is a CachedCourse whose Name comes from a separate
 * database query keyed by the attempt's Id. Tasks is always empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class ProfileAttemptSchemaWrapper : ProfileAttempt
    {
        private Site _attemptSite;
        private readonly ProfileAttemptSchema _attemptSchema;
        private CachedCourse _cachedCourse;
        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// With no repository the site is fixed to CurrentNodeSite, so the Site getter never hands
        /// a null repository to SiteWrapHelper.Wrap, which would throw.
        /// </summary>
        public ProfileAttemptSchemaWrapper(ProfileAttemptSchema attemptSchema, INodesRepository nodesRepository = null)
        {
            if (attemptSchema == null)
                throw new ArgumentNullException(nameof(attemptSchema));

            if (nodesRepository == null)
                _attemptSite = new CurrentNodeSite();

            _attemptSchema = attemptSchema;
            _nodesRepository = nodesRepository;
        }

        /// <summary>
        /// Queried on first read and kept, so each wrapper runs GetCachedCourse at most once.
        /// </summary>
        public override CachedCourse Test => _cachedCourse ?? (_cachedCourse = GetCachedCourse());

        public override CachedEmployee Employee => _attemptSchema.EmployeeMapped;

        public override AttemptType AttemptType => _attemptSchema.AttemptType;

        /// <summary>
        /// Profile attempts expose no question tasks here; every read yields an empty sequence.
        /// </summary>
        public override IEnumerable<AttemptQuestionTask> Tasks => Enumerable.Empty<AttemptQuestionTask>();

        public override Site Site => _attemptSite ?? (_attemptSite = SiteWrapHelper.Wrap(_attemptSchema.SiteMapped, _nodesRepository));

        /// <summary>
        /// Produces a fresh list on every read, so changes to that list don't reach the schema.
        /// </summary>
        public override ICollection<CachedEmployeePosition> EmployeePositions => _attemptSchema.EmployeeMapped.PositionsListMapped.Select(x => (CachedEmployeePosition)x).ToList();

        /// <summary>
        /// Deserialized from the schema's ExamAreas string once and cached. RegistryNumbers below
        /// follows the same pattern using the RegistryNumber string.
        /// </summary>
        public override ICollection<string> ExamAreas => _examAreas ?? (_examAreas = JsonSerializer.DeserializeFromString<ICollection<string>>(_attemptSchema.ExamAreas));
        public override ICollection<string> RegistryNumbers => _registryNumbers ?? (_registryNumbers = JsonSerializer.DeserializeFromString<ICollection<string>>(_attemptSchema.RegistryNumber));

        private ICollection<string> _examAreas;
        private ICollection<string> _registryNumbers;

        public override CachedGroup Group => _attemptSchema.GroupMapped;

        public override Guid Id
        {
            get => _attemptSchema.Id;
            set => _attemptSchema.Id = value;
        }

        public override DateTime StartTime
        {
            get => _attemptSchema.StartTime;
            set => _attemptSchema.StartTime = value;
        }

        public override DateTime? FinishTime
        {
            get => _attemptSchema.FinishTime;
            set => _attemptSchema.FinishTime = value;
        }

        public override bool IsPassed
        {
            get => _attemptSchema.IsPassed;
            set => _attemptSchema.IsPassed = value;
        }

        public override bool IsFinished
        {
            get => _attemptSchema.IsFinished;
            set => _attemptSchema.IsFinished = value;
        }

        public override KnowledgeControlReason? KnowledgeControlReason
        {
            get => _attemptSchema.KnowledgeControlReason;
            set => _attemptSchema.KnowledgeControlReason = value;
        }

        /// <summary>
        /// Opens a repository on a connection taken from the session manager and takes the first
        /// value returned for this attempt's Id as the course name. The course carries only that
        /// Name, and when the query returns nothing the Name is the type's default.
        /// </summary>
        private CachedCourse GetCachedCourse()
        {
            var cachedProfileByAttemptRepository = new DisconnectedCachedProfileByAttemptRepository(new NativeDbConnectionBasedOnSessionManager());
            var courseName = cachedProfileByAttemptRepository.GetAll(_attemptSchema.Id).FirstOrDefault();
            return new CachedCourse { Name = courseName };
        }
    }
}
