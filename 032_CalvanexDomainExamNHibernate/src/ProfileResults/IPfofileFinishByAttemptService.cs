/*
 * Finishes an employee's profiles for a finished attempt, returning a ProfilesResultInfo.
 */
using Calvanex.Domain.Exam.ProfileResults;
using System;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public interface IPfofileFinishByAttemptService
    {
        ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId, Guid attemptId);
    }
}
