using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Saves many employees at once: those of a study flow (or of a profile assignment), and
    /// those read from an LDAP directory under one of its schemes.
    /// </summary>
    public interface IEmployeeBulkRepository
    {
        EmployeesSaveResult UploadAsStudyFlow(ICollection<Employee> employees, bool needDifferentLocale);

        EmployeesSaveResult SaveFromAD(ICollection<Employee> employees, LdapAuthScheme ldapScheme, bool doNotAddAppointmentsToGroup = false);
    }
}
