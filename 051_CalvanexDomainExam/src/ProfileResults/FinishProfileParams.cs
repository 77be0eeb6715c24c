/*
 * Parameters for finishing one employee's profile: the employee and profile ids, exam type,
 * early-access and finish times, additional events, protocol path and number, and the pass
 * outcome.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public class FinishProfileParams
    {
        public Guid EmployeeId { get; set; }

        public int ProfileId { get; set; }

        public DateTime ExamEarlyAccessDate { get; set; }

        public ProfileExamType ExamType { get; set; }

        /// <summary>
        /// Additional-event ids; AddEvents is a separate flag set alongside them.
        /// </summary>
        public int[] AdditionalEvents { get; set; }

        public bool AddEvents { get; set; }

        public DateTime FinishDateTime { get; set; }

        public bool ManualFinish { get; set; }

        public string ProtocolPath { get; set; }

        public string ProtocolNumber { get; set; }

        /// <summary>
        /// Chooses which attempt timestamp is written to the protocol.
        /// </summary>
        public AttemptTimeStampType TimeStampTypeForSavingToProtocol { get; set; }

        public bool IsPassed { get; set; }

        /// <summary>
        /// ИД профилей, в рамках которых была сдана проверка знаний
        /// </summary>
        public ICollection<int> AssociatedProfilesIds { get; set; }

        /// <summary>
        /// Время начала сдачи профилей
        /// </summary>
        public IDictionary<Tuple<int, int>, DateTime> ProfilesExamEarlyAccess { get; set; }
    }
}
