using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/MassEdit: what the chosen employees get (profiles, company, companies, placement,
    /// appointments, study flows, control reason, interface language), the choices of the lists and
    /// the settings that show or hide the form's parts.
    /// </summary>
    public class EmployeeMassEditViewModel
    {
        public string ProfileNames { get; set; }

        public string CompanyName { get; set; }

        public string CompanyNames { get; set; }

        public bool IsClearCompanies { get; set; }

        public string PlacementName { get; set; }

        public string AppointmentIds { get; set; }

        public bool IsClearAppointments { get; set; }

        public string StudyFlowIds { get; set; }

        public string ControlReason { get; set; }

        public IEnumerable<SelectListItem> ControlReasonSelection { get; set; }

        public string UILocale { get; set; }

        public IEnumerable<SelectListItem> UILocaleList { get; set; }

        public bool IsCompanyRequirement { get; set; }

        public bool KnowledgeControlReasonInEmployeePage { get; set; }

        public bool StudyFlowsInEmployeePage { get; set; }
    }
}
