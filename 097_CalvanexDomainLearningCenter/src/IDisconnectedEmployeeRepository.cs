using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The employees (all, or those of the given ids) with their companies taken from the given
    /// ones; inserted and updated in batches.
    /// </summary>
    public interface IDisconnectedEmployeeRepository
        : IDisconnectedEntityRepositoryWithInsert<Employee>, IDisconnectedEntityRepositoryWithUpdate<Employee>
    {
        ICollection<Employee> GetAll(IDictionary<int, Company> companiesById);

        ICollection<Employee> GetAll(ICollection<Guid> employeeIds, IDictionary<int, Company> companiesById);
    }
}
