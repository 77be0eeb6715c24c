/*
 * Carries node and employee ids, plus a flag that allows finishing without all proctoring results.
 */
using System;

namespace Calvanex.Domain.Exam.Entities
{
    public class FinishProfilesAfterProctoringResultHasBeenReceivedEvent
    {
        public Guid NodeId { get; set; }

        public Guid EmployeeId { get; set; }

        public bool FinishEvenIfThereAreNoAllProctoringResults { get; set; }
    }
}
