/*
 * Carries the import form both ways: select lists offer nodes and folders, the string fields take
 * the chosen values, the boolean flags pick what gets imported, and uploaded files arrive
 * alongside.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The data import form: the node, the folder and what is imported.
    /// </summary>
    public class ImportDataViewModel
    {
        public IEnumerable<SelectListItem> AllNodes { get; set; }

        public string NodeId { get; set; }

        public IEnumerable<SelectListItem> ImportFolders { get; set; }

        public string SelectedImportFolder { get; set; }

        public bool ExcludeForValritia { get; set; }

        public bool IncludeEmployes { get; set; }

        public bool IncludeProfile { get; set; }

        public bool AllowGenProfilesBasedOnCatalogue { get; set; }

        public bool IncludeCourses { get; set; }

        public bool IncludeAttempts { get; set; }

        public bool IncludePrepareResults { get; set; }

        public bool IncludeSystemUsers { get; set; }

        /// <summary>
        /// MVC's model binder fills this from file inputs posted under the name files, so the
        /// view's input names must match it.
        /// </summary>
        public IEnumerable<HttpPostedFileBase> files { get; set; }
    }
}
