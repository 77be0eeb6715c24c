using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/FromFile: the CSV file of employees, the group and study flows they join, the
    /// authentication scheme of an LDAP load and the settings that show or hide its rows.
    /// </summary>
    public class EmployeeFromFileViewModel
    {
        public HttpPostedFileBase CsvFile { get; set; }

        public int? GroupId { get; set; }

        public bool DoNotAddAppointmentsToGroup { get; set; }

        public bool UseAlternativeProfileName { get; set; }

        public string StudyFlowIds { get; set; }

        public bool Ldap { get; set; }

        public int? AuthSchemeId { get; set; }

        public IEnumerable<SelectListItem> AuthSchemes { get; set; }

        public bool AllowLdapOperations { get; set; }

        public bool AllowStudyFlows { get; set; }

        public bool ExcludeForValritia { get; set; }

        public bool IsStudyFlowRequiredEnabled { get; set; }
    }
}
