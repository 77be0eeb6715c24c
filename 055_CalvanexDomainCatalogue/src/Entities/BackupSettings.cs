/*
 * Holds backup configuration: whether backups run, their period and time of day, and an optional
 * removal period. It also holds which material kinds are included, a started flag, an email and
 * the nullable time of the last backup.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities {

    public class BackupSettings {

        public bool IsBackup { get; set; }
        public int BackupPeriod { get; set; }
        public DateTime BackupTime { get; set; }
        public int? BackupRemovalPeriod { get; set; }
        public bool IncludeCommercialMaterials { get; set; }
        public bool IncludeCreatedMaterials { get; set; }
        public bool BackupProcessIsStarted { get; set; }
        public String Email { get; set; }
        public DateTime? LastBackup { get; set; }

    }
}
