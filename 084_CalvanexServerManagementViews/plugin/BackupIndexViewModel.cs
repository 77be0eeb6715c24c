using System;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The backup form: the schedule, what is included and whether a backup is running.
    /// </summary>
    public class BackupIndexViewModel
    {
        public bool IsBackup { get; set; }

        public int BackupPeriod { get; set; }

        public DateTime BackupTime { get; set; }

        public bool IncludeCommercialMaterials { get; set; }

        public bool IncludeCreatedMaterials { get; set; }

        public int BackupRemovalPeriod { get; set; }

        public string Email { get; set; }

        public bool IsStarted { get; set; }
    }
}
