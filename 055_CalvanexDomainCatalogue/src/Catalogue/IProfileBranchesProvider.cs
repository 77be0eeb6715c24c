/*
 * Gives an employee's material readiness per profile branch, a unified exam readiness variant for
 * a single profile, and the ids of profiles used for sync.
 */
using System;
using System.Collections.Generic;


namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IProfileBranchesProvider
    {
        /// <summary>
        /// Returns a tuple of readiness entries, a flag and a count; from and to may be null, and
        /// allowShowOnlyFinalTest defaults to false.
        /// </summary>
        Tuple<ICollection<MaterialReadiness>, bool, int> GetBranches(Guid employeeId, DateTime? from, DateTime? to, bool onlyProfilesWithAllPassedPreparationAdditionalEvent, bool allowShowOnlyFinalTest = false);
        ICollection<MaterialReadiness> GetBranchesWithUnifiedExamReadinessStatus(int profileId, Guid employeeId, bool includePreparetionAdditionalEventsInfo);
        ICollection<Guid> GetSyncProfiles();
    }
}
