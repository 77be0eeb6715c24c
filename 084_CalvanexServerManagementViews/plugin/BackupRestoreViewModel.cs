using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The backups to restore from and the one chosen.
    /// </summary>
    public class BackupRestoreViewModel
    {
        public IEnumerable<SelectListItem> BackupFolders { get; set; }

        public string SelectedBackup { get; set; }
    }
}
