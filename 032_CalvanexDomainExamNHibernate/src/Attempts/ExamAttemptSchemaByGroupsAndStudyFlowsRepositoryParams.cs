/*
 * Holds a start and end date, a collection of study flow ids and a finished-only flag, with no
 * logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class ExamAttemptSchemaByGroupsAndStudyFlowsRepositoryParams
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public ICollection<Guid> StudyFlowIds { get; set; }
        public bool OnlyFinished { get; set; }
    }
}
