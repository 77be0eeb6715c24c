/*
 * Declares bulk finishing of monitored profiles. Finish takes only a pass flag, while
 * InternalFinishProfile also takes event and manual-finish flags and a protocol path and number.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public interface IDisconnectedManualProfileFinalizer
    {
        void Finish(ICollection<MonitoringFinishProfile> finishProfiles, bool isPassed);

        void InternalFinishProfile(
            ICollection<MonitoringFinishProfile> finishProfiles,
            bool addEvents,
            bool manualFinish,
            string protocolPath,
            string protocolNumber,
            bool isPassed);
    }
}
