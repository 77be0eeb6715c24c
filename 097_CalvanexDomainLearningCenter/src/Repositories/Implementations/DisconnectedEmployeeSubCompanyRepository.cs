using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The further companies of employees (Employee.Companies: the company rows whose EmployeeId is
    /// the employee's), one Employee an employee and company: only its Id and Company are set.
    /// </summary>
    public class DisconnectedEmployeeSubCompanyRepository : BaseDisconnectedEntityRepository<Employee>
    {
        public DisconnectedEmployeeSubCompanyRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "company")
        {
        }

        /// <summary>
        /// Null ids read the companies of every employee. Companies missing from companiesById are
        /// left out.
        /// </summary>
        public ICollection<Employee> GetAll(ICollection<Guid> employeeIds, IDictionary<int, Company> companiesById)
        {
            if (employeeIds != null && employeeIds.Count == 0)
                return new List<Employee>();

            var parameters = new Dictionary<string, object>();
            var where = employeeIds == null ? string.Empty : $" AND EmployeeId IN ({MakeWhereIN(employeeIds.Distinct(), "@employeeid", parameters)})";

            return _nativeDbConnection.GetList($"SELECT EmployeeId, Id FROM {_table} WHERE EmployeeId IS NOT NULL{where}", parameters, r => new { EmployeeId = r.GetGuid(0), CompanyId = r.GetInt32(1) })
                .Where(e => companiesById.ContainsKey(e.CompanyId))
                .Select(e => new Employee { Id = e.EmployeeId, Company = companiesById[e.CompanyId] })
                .ToList();
        }

        /// <summary>
        /// Adds each Company as a company row of the employee (its Id); the Company gets the Id of
        /// the row.
        /// </summary>
        public void Insert(params Employee[] entities)
        {
            foreach (var e in entities)
            {
                e.Company.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} (Name, INN, IsActive, EmployeeId) VALUES (@name, @inn, @isactive, @employeeid) RETURNING Id;",
                    new Dictionary<string, object>
                    {
                        { "@name", (object)e.Company.Name ?? DBNull.Value }, { "@inn", (object)e.Company.INN ?? DBNull.Value }, { "@isactive", e.Company.IsActive },
                        { "@employeeid", e.Id }
                    });
            }
        }
    }
}
