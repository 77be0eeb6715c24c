using System;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The backup settings: the schedule, the materials and how long backups are kept.
    /// </summary>
    public class BackupSettingsViewModel
    {
        public bool IsBackup { get; set; }

        public int BackupPeriod { get; set; }

        public DateTime BackupTime { get; set; }

        public bool IsBackupMaterials { get; set; }

        public int BackupRemovalPeriod { get; set; }
    }
}
