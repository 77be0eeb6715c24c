/*
 * Defines the employee service behind selection lists, password login, anonymous employee creation
 * and lookup. Employees are keyed by Guid, while the list filter takes an int group id, and passed
 * materials come back as a composable Course query.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.DataServices
{
    using JALNOTIX.Core;
    using Calvanex.Core;
    using Calvanex.Domain.LearningCenter.Entities;
    using JALNOTIX.Core.Services;
    using System.Collections.Generic;

    public interface IEmployeeService
    {
        IEnumerable<SelectListItem> GetActiveEmployeesList(int groupId);
        AuthenticateResult<Employee> Authenticate(string login, string password);

        /// <summary>
        /// companyId is nullable, so an anonymous employee can be created without a company.
        /// </summary>
        Employee CreateAnonymous(string name, string surname, string givenName, string appointment, int? companyId);
        Employee CreateAnonymousForPrepare();

        IQueryable<Course> GetPassedMaterials(System.Guid employeeId);

        Employee FetchBy(System.Guid employeeId);
        int Count();
        Employee CreateUnregisteredAnonymous(string name, string surname, string login);
    }
}
