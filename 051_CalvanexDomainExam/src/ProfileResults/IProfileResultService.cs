/*
 * Declares operations on employee profile results: finishing profiles directly or after an attempt
 * ends, passing events, checking finish state and days to reopen, managing protocol files and
 * unlocking attempts. FinishProfilesOnAttemptFinish has overloads for an employee, for an employee
 * and an attempt, and for a proctoring result event.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IProfileResultService
    {
        int FinishProfile(FinishProfileParams model);

        /// <summary>
        /// resetOnlyTransfered defaults to false and preparationPassingData defaults to null, so
        /// callers may leave both out.
        /// </summary>
        void PassEvents(
            Guid employeeId,
            int profileId,
            ProfileExamType examType,
            int[] additionalEventIds,
            bool resetOnlyTransfered = false,
            Tuple<string, Guid?, Guid?> preparationPassingData = null);

        ProfilesResultInfo FinishProfilesOnlyIfDurationOfExamMoreThan1Day(Guid employeeId);

        ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId);

        ProfilesResultInfo FinishProfilesOnAttemptFinish(Guid employeeId, Guid attemptId);

        ProfilesResultInfo FinishProfilesOnAttemptFinish(FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev);

        ProfilesResultInfo FinishProfileOnAttemptFinish(Guid employeeId, int profileId);

        bool IsFinished(int profileId, Guid employeeId);

        void DeleteProfileResult(int profileResultId);

        string RemoveProtocolFileAndFetchCurrentProtocolNumber(int profileResultId);

        string SetProtocolAndFetchCurrentProtocolPath(int profileResultId, string protocolNumber, string protocolPath);

        IDictionary<Guid, int> GetDaysToReopen(Guid employeeId, Guid[] materialIds);

        void FinishProfile4ExceededAttempts(Guid attemptId);

        void UnlockAttempts(ICollection<Guid> attemptIds);
    }
}
