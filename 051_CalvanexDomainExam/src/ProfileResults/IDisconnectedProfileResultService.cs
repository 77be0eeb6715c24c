/*
 * Finishes a collection of monitored profiles, with flags for adding events, manual finish and
 * pass, plus a protocol path and number.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IDisconnectedProfileResultService
    {
        void FinishProfile(
            ICollection<MonitoringFinishProfile> finishProfiles,
            bool addEvents,
            bool manualFinish,
            string protocolPath,
            string protocolNumber,
            bool isPassed);
    }
}
