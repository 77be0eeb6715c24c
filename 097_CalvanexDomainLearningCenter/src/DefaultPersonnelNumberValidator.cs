using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// A personnel number may be kept when it is empty or no other employee of the same company
    /// (or, without a company, of no company) has it.
    /// </summary>
    public class DefaultPersonnelNumberValidator : IPersonnelNumberValidator
    {
        public bool IsValid(Employee employee, IQueryable<Employee> employees)
        {
            if (string.IsNullOrWhiteSpace(employee.Number))
                return true;
            var id = employee.Id;
            var number = employee.Number;
            if (employee.Company == null)
                return !employees.Any(e => e.Id != id && e.Number == number && e.Company == null);
            var companyId = employee.Company.Id;
            return !employees.Any(e => e.Id != id && e.Number == number && e.Company.Id == companyId);
        }
    }
}
