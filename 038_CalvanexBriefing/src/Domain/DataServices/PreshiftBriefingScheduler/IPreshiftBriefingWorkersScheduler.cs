/*
 * Preshift briefing scheduling queries: subdivisions with schedules, monitoring data for a
 * subdivision and its work shifts, today's passed workers, and candidates found by worker number
 * or by subdivision with a limit.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public interface IPreshiftBriefingWorkersScheduler
    {
        ICollection<int> GetScheduledSubdivisionIds();
        MonitoringInfo GetMonitoringInfo(int subdivisionid, List<int> workShiftIds, int candidatesLimit, bool forCurrentDay);
        ICollection<WorkerPhotoCardInfo> GetPassedTodayBy(int subdivisionId);
        ICollection<SelectWorkerInfo> GetCandidatesBy(string workerNumber, string fullNameFilter);
        ICollection<SelectWorkerInfo> GetCandidatesBy(int subdivisionId, int candidatesLimit, string fullNameFilter);
    }
}
