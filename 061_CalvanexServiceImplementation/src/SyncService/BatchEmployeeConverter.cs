using System;
using System.Linq;
using Calvanex.Logic.Converters;
using JALNOTIX.Core.Data;
using Entities = Calvanex.Domain.LearningCenter.Entities;
using Employee = Calvanex.Service.Contract.SyncService.Employee.Employee;

namespace Calvanex.Service.Implementation.SyncService
{
    /// <summary>
    /// Stores employees synced from the briefing side (POST sync/employee): an employee is found by
    /// its id or created with it; names, number and absence are taken from the contract, the
    /// company by name (created when none has it) and the group by name (kept when none has it).
    /// Saved in the caller's unit of work.
    /// </summary>
    public class BatchEmployeeConverter : BatchConverter<Employee, Entities.Employee>
    {
        public BatchEmployeeConverter(IRepositoryFactory repositoryFactory)
            : base(ThreadStaticConversionContext.Create())
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException("repositoryFactory");

            Context.Container.Register(repositoryFactory);
        }

        protected override IConverter<Employee, Entities.Employee> GetRootConverter()
        {
            return new EmployeeConverter(Context.Container.Resolve<IRepositoryFactory>());
        }

        private class EmployeeConverter : IConverter<Employee, Entities.Employee>
        {
            private readonly IRepositoryFactory _repositoryFactory;

            public EmployeeConverter(IRepositoryFactory repositoryFactory)
            {
                _repositoryFactory = repositoryFactory;
            }

            public Entities.Employee Convert(Employee source)
            {
                if (source == null)
                    throw new ArgumentNullException("source");

                var employees = _repositoryFactory.CreateFor<Entities.Employee, Guid>();
                var employee = employees.FirstOrDefault(e => e.Id == source.Id) ?? new Entities.Employee { Id = source.Id };
                employee.Name = source.Name;
                employee.Surname = source.Surname;
                employee.GivenName = source.ThirdName;
                employee.Number = source.Number;
                employee.IsAbsent = source.IsAbsent;

                if (!string.IsNullOrWhiteSpace(source.Company))
                {
                    var companies = _repositoryFactory.CreateFor<Entities.Company, int>();
                    var company = companies.FirstOrDefault(c => c.Name == source.Company);
                    if (company == null)
                    {
                        company = new Entities.Company { Name = source.Company };
                        companies.Save(company);
                    }
                    employee.Company = company;
                }

                if (!string.IsNullOrWhiteSpace(source.Group))
                {
                    var group = _repositoryFactory.CreateFor<Entities.Group, int>().FirstOrDefault(g => g.Name == source.Group);
                    if (group != null)
                        employee.Group = group;
                }

                employees.Save(employee, true);
                return employee;
            }
        }
    }
}
