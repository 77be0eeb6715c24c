/*
 * Turns an attempt's employee data into cached company and employee rows. CompanyConverter works
 * from an Employee: a blank company name gets a fixed key, a filter that matches nothing and no
 * entity. EmployeeConverter matches on surname, name, third name and the IsAnonymous setting, and
 * adds company and joined position names to the match only when a company is given. When it
 * creates an employee, it resolves the company and each position through AttemptsMapper and
 * attaches the results.
 */
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Logic.Converters.Attempts;
using Calvanex.Logic.Properties;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Calvanex.Logic.Converters.Attempts
{
    using Attempt = Calvanex.Service.Contract.SyncService.Attempts.Attempt;
    /// <summary>
    /// Converter from data contracts to cached company.
    /// </summary>
    public class CompanyConverter : CachedEntityConverter<Employee, string, CachedCompanySchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompanyConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object
        /// </summary>
        public override string ExtractKey(Employee source)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Every employee whose company is null, empty or whitespace shares this one fixed key.
            if (string.IsNullOrWhiteSpace(source.Company))
            {
                return "Calvanex.Company.Null";
            }

            // The key is the raw company name, so employees of the same company give the same key.
            return source.Company;
        }

        protected override Expression<Func<CachedCompanySchema, bool>> GetEntitySearchFilter(Employee source)
        {
            if (string.IsNullOrWhiteSpace(source.Company))
            {
                // A constant false predicate finds no stored company for a blank name.
                return company => false;
            }

            return company => company.Name == source.Company;
        }

        protected override CachedCompanySchema CreateNewEntity(Employee source)
        {
            if (string.IsNullOrWhiteSpace(source.Company))
            {
                // No company row is built for a blank name; callers receive null.
                return null;
            }

            // Only Name comes from the contract; INN is set to an empty string.
            return new CachedCompanySchema { Name = source.Company, INN = string.Empty };
        }
    }

    /// <summary>
    /// Converter from data contracts to cached employee.
    /// </summary>
    public class EmployeeConverter : CachedEntityConverter<Attempt, string, CachedEmployeeSchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EmployeeConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object.
        /// </summary>
        public override string ExtractKey(Attempt source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The key joins company, surname, name, third name and position names with dots, for
            // example positions Welder and Fitter end the key with Welder.Fitter. A null Positions
            // list writes Null instead.
            return $"Calvanex.Employee.CompanyId={source.Employee.Company}.{source.Employee.Surname}.{source.Employee.Name}.{source.Employee.ThirdName}.{(source.Employee.Positions != null ? string.Join(".", source.Employee.Positions.Select(p => p.Name)) : "Null")}";
        }

        private string GetEmployeePositions(Employee employee)
        {
            // A null or empty list yields null rather than an empty string, so an employee without
            // positions is matched and stored with a null Positions value.
            if (employee.Positions == null || !employee.Positions.Any())
            {
                return null;
            }

            // Blank names are dropped before joining: Welder, a blank name and Fitter give
            // "Welder, Fitter". If every name is blank, the result is an empty string, not null.
            var positionsWithData = employee.Positions
                .Where(a => !string.IsNullOrWhiteSpace(a.Name))
                .Select(a => a.Name);

            return string.Join(", ", positionsWithData);
        }

        protected override Expression<Func<CachedEmployeeSchema, bool>> GetEntitySearchFilter(Attempt source)
        {
            var employee = source.Employee;

            if (!string.IsNullOrWhiteSpace(employee.Company))
            {
                // Positions are compared as the single joined string from GetEmployeePositions,
                // computed once outside the expression.
                var positions = GetEmployeePositions(employee); 

                // IsAnonymous must equal the current CreateAnonymousEmployee setting, so rows
                // stored under the other setting are not matched.
                return employeeObject =>
                    employeeObject.Surname == employee.Surname &&
                    employeeObject.Name == employee.Name &&
                    employeeObject.ThirdName == employee.ThirdName &&
                    employeeObject.CompanyMapped.Name == employee.Company &&
                    employeeObject.Positions == positions &&
                    employeeObject.IsAnonymous == EmployeeConverterSettings.Default.CreateAnonymousEmployee;
            }
            
            // With no company, company and positions are ignored, so any stored employee with the
            // same three names and anonymity flag matches.
            return employeeObject =>
                employeeObject.Surname == employee.Surname &&
                employeeObject.Name == employee.Name &&
                employeeObject.ThirdName == employee.ThirdName &&
                employeeObject.IsAnonymous == EmployeeConverterSettings.Default.CreateAnonymousEmployee;
        }

        protected override CachedEmployeeSchema CreateNewEntity(Attempt source)
        {
            var employee = source.Employee;
            // The company is resolved through AttemptsMapper from the same Employee before the
            // employee entity is built.
            var company = AttemptsMapper.ResolveAndConvert<Employee, CachedCompanySchema>(employee);

            var positions = GetEmployeePositions(employee);

            // Number is stored on the entity but is not part of the key or the filter.
            var entity = new CachedEmployeeSchema
            {
                Name = employee.Name,
                Number = employee.Number,
                Positions = positions,
                Surname = employee.Surname,
                ThirdName = employee.ThirdName,
                IsAnonymous = EmployeeConverterSettings.Default.CreateAnonymousEmployee,
                CompanyMapped = company,
            };

            // Position rows are added only when at least one position name is non-blank; the loop
            // then resolves each entry of employee.Positions through AttemptsMapper.
            if (!string.IsNullOrWhiteSpace(positions))
            {
                foreach (var position in employee.Positions)
                {
                    var positionEntity = AttemptsMapper.ResolveAndConvert<Position, CachedEmployeePositionSchema>(position);
                    entity.PositionsListMapped.Add(positionEntity);
                }
            }

            return entity;
        }
    }
}
