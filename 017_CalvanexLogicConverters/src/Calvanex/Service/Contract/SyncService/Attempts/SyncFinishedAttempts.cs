using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.SyncService.Attempts
{
    /// <summary>
    /// Sync of finished attempts: at most MaxCountToReturn attempts finished after
    /// LastSyncAttemptFinishedTime (all when null).
    /// </summary>
    public interface ISyncAttempts
    {
        SyncFinishedAttemptsResponse Post(SyncFinishedAttempts request);
    }

    public class SyncFinishedAttempts
    {
        public DateTime? LastSyncAttemptFinishedTime { get; set; }
        public int MaxCountToReturn { get; set; }
    }

    public class SyncFinishedAttemptsResponse
    {
        public IList<Attempt> Attempts { get; set; }
        public bool MoreItemsAvailable { get; set; }
    }
}
