using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Interfaces
{
    /// <summary>
    /// Whether an employee's personnel number (with their company) may be kept among the given
    /// employees.
    /// </summary>
    public interface IPersonnelNumberValidator
    {
        bool IsValid(Employee employee, IQueryable<Employee> employees);
    }
}
