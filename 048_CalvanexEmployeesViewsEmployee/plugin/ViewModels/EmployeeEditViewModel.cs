using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/Edit: the employee the form shows and posts, the lists it posts beside it (company,
    /// companies, placement, group, appointments, study flows, login and password), the interface
    /// languages to choose from and the settings that show or hide the form's parts.
    /// </summary>
    public class EmployeeEditViewModel
    {
        public Employee Employee { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string CompanyName { get; set; }

        public string CompaniesList { get; set; }

        public string PlacementName { get; set; }

        public int? GroupId { get; set; }

        public string AppointmentIds { get; set; }

        public string StudyFlowsList { get; set; }

        public IEnumerable<SelectListItem> UILocale { get; set; }

        public IDictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }

        public bool AllowLdapOperations { get; set; }

        public bool ExcludeForOlimpoks { get; set; }

        public bool DoNotAddAppointmentsToGroup { get; set; }

        public bool IsInheritIndirectProfilesRole { get; set; }

        public bool KnowledgeControlReasonInEmployeePage { get; set; }

        public bool StudyFlowsInEmployeePage { get; set; }

        public bool TransferProfilesInEmployeeEdit { get; set; }
    }
}
