/*
 * Carries the filter, sort and range settings for profile result queries as a plain set of
 * properties with no logic of its own.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Reporting;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedProfileResultSchemaFilter
    {
        public string EmployeeFullName { get; set; }
        public string ProfileNames { get; set; }
        public ProfileType? ProfileType { get; set; }
        public string GroupName { get; set; }
        public IList<int> GroupIds { get; set; }
        public IList<int> ProfileIds { get; set; }
        public IList<Guid> StudyFlowIds { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public bool ShowEmployeeWithoutGroup { get; set; }
        public string ProtocolNumber { get; set; }
        public string ProfileTags { get; set; }
        /// <summary>
        /// Null, true and false are distinct states, so this condition can be left unset.
        /// </summary>
        public bool? HasPreliminaryExam { get; set; }
        /// <summary>
        /// Plain ints, unlike the nullable range in ExamAttemptSchemaRepositoryParams, so an unset
        /// range reads as 0 here.
        /// </summary>
        public int RangeBegin { get; set; }
        public int RangeEnd { get; set; }
        public bool ShowAttemptsExceeded { get; set; }
        public string SortColumn { get; set; }
        public bool SortAsc { get; set; }
        public string SnilsValue { get; set; }
        /// <summary>
        /// Nullable like HasPreliminaryExam, so null can stand apart from false.
        /// </summary>
        public bool? IsPassed { get; set; }
        public ProctoringStatusType ProctoringStatusType { get; set; }
        public bool WithoutProtocolFile { get; set; }
        public bool WithoutProtocolNumber { get; set; }
    }
}
