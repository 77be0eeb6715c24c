/*
 * Finds or creates a cached employee record that matches a learning-center employee.
 * GetOrCreateCachedEmployee first runs GetExistingCachedEmployee, which narrows the cached
 * employees by personal fields, company, placement, the set of positions and the number, and
 * returns the first hit. Only when nothing matches does CreateCachedEmployee build a new record,
 * which is then saved. During creation, companies and placements are looked up or inserted at once
 * through the optimistic-lock repositories, while positions are looked up or built and attached to
 * the new record. Repositories come from the factory on each call and are not held as fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;
using Employee = Calvanex.Domain.LearningCenter.Entities.Employee;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class CachedEmployeeFactory
    {
        /// <summary>
        /// Supplies the per-entity repositories that each method requests when it runs.
        /// </summary>
        protected readonly IRepositoryFactory _repositoryFactory;
        /// <summary>
        /// Maps appointment ids to group paths; both the lookup and position creation take the
        /// first GroupPath per appointment as its chain.
        /// </summary>
        protected readonly IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> _appointmentGroupRepository;
        /// <summary>
        /// Used only to insert a new cached company; reading it back goes through a repository
        /// obtained from the factory.
        /// </summary>
        protected readonly IOptimisticLockDisconnectedCachedCompanySchemaRepository _optimisticLockDisconnectedCachedCompanySchemaRepository;
        /// <summary>
        /// Used only to insert a new cached placement; reading it back goes through a repository
        /// obtained from the factory.
        /// </summary>
        protected readonly IOptimisticLockDisconnectedCachedPlacementSchemaRepository _optimisticLockDisconnectedCachedPlacementSchemaRepository;

        public CachedEmployeeFactory(
            IRepositoryFactory repositoryFactory,
            IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository,
            IOptimisticLockDisconnectedCachedCompanySchemaRepository optimisticLockDisconnectedCachedCompanySchemaRepository,
            IOptimisticLockDisconnectedCachedPlacementSchemaRepository optimisticLockDisconnectedCachedPlacementSchemaRepository)
        {
            _repositoryFactory = repositoryFactory;
            _appointmentGroupRepository = appointmentGroupRepository;
            _optimisticLockDisconnectedCachedCompanySchemaRepository = optimisticLockDisconnectedCachedCompanySchemaRepository;
            _optimisticLockDisconnectedCachedPlacementSchemaRepository = optimisticLockDisconnectedCachedPlacementSchemaRepository;
        }

    
        /// <summary>
        /// Turns an empty or whitespace appointment summary into null, so the stored Positions
        /// value is null rather than blank.
        /// </summary>
        private static string GetEmployeeAppointmentsString(Employee employee)
        {
            var result = employee.AppointmentsToString();
            if (string.IsNullOrWhiteSpace(result))
                result = null;
            return result;
        }

        /// <summary>
        /// Builds one query in which every filter must hold, and returns the first match or null.
        /// Name, surname and third name compare with null folded to empty, so a stored null equals
        /// an incoming empty string and the reverse; the other personal fields compare as they are.
        /// The values are copied to locals first so the query captures plain values.
        /// </summary>
        private CachedEmployeeSchema GetExistingCachedEmployee(IRepository<CachedEmployeeSchema, int> repository, Employee employee)
        {
            var firstName = employee.Name ?? string.Empty;
            var surname = employee.Surname ?? string.Empty;
            var thirdName = employee.GivenName ?? string.Empty;
            var isAnonymous = employee.IsAnonymous;
            var snils = employee.Snils;
            var birthday = employee.Birthday;
            var citizenship = employee.Citizenship;
            var identificationNumber = employee.IdentificationNumber;
            var additionalProperty_0 = employee.AdditionalProperty_0;
            var additionalProperty_1 = employee.AdditionalProperty_1;
            var additionalProperty_2 = employee.AdditionalProperty_2;
            var additionalProperty_3 = employee.AdditionalProperty_3;
            var additionalProperty_4 = employee.AdditionalProperty_4;

            var existingEmployees = repository
                .Where(e =>
                    (e.Name ?? string.Empty) == firstName &&
                    (e.Surname ?? string.Empty) == surname &&
                    (e.ThirdName ?? string.Empty) == thirdName &&
                    e.IsAnonymous == isAnonymous &&
                    e.Snils == snils &&
                    e.Birthday == birthday &&
                    e.Citizenship == citizenship &&
                    e.IdentificationNumber == identificationNumber &&
                    e.AdditionalProperty_0 == additionalProperty_0 &&
                    e.AdditionalProperty_1 == additionalProperty_1 &&
                    e.AdditionalProperty_2 == additionalProperty_2 &&
                    e.AdditionalProperty_3 == additionalProperty_3 &&
                    e.AdditionalProperty_4 == additionalProperty_4
                );
            // A company counts only if its name is non-blank; then the name must match exactly and
            // the INN with null folded to empty, e.g. an incoming null INN matches a stored INN of
            // "" or null. A blank or missing company matches only records without a company.
            if (!String.IsNullOrWhiteSpace(employee.Company?.Name))
            {
                var company = employee.Company;
                var companyINN = company.INN ?? string.Empty;

                existingEmployees = existingEmployees
                   .Where(e => e.CompanyMapped != null &&
                            e.CompanyMapped.Name == company.Name &&
                            (e.CompanyMapped.INN ?? string.Empty) == companyINN);
            }
            else
            {
                existingEmployees = existingEmployees
                   .Where(e => e.CompanyMapped == null);
            }
            // Placement matches by name alone; a blank or missing placement matches only records
            // without one.
            if (!String.IsNullOrWhiteSpace(employee.Placement?.Name))
            {
                var placementName = employee.Placement!.Name;

                existingEmployees = existingEmployees
                    .Where(e => e.PlacementMapped != null &&
                            e.PlacementMapped.Name == placementName);
            }
            else
            {
                existingEmployees = existingEmployees
                    .Where(e => e.PlacementMapped == null);
            }

            // Every appointment takes part in the lookup, with the chain a new position would get.
            var appointmentGroups = _appointmentGroupRepository.GetAll(new AppoinmentGroupFilter() { AppointmentIds = employee.Appointments.Select(a => a.Id).ToList() });
            // Pairs each appointment with the first group path found for its id, or null when it
            // has none, keeping one entry per appointment, duplicates included.
            var appointmentGroupsPairs = employee.Appointments
                .Select(a => new
                {
                    Group = appointmentGroups.Where(x => x.AppointmentId == a.Id).Select(x => x.GroupPath).FirstOrDefault(),
                    Appointment = a.Name
                }).ToList();

            var groupChains = appointmentGroupsPairs.Select(x => x.Group).ToList();
            var appointmentNames = appointmentGroupsPairs.Select(x => x.Appointment).ToList();
            // A stored position with a null name or chain passes only if some appointment also has
            // a null name or chain; these flags carry that fact into the query as plain booleans.
            var hasNullChain = groupChains.Contains(null);
            // Example: appointments A, B, B against stored positions A, A, B (same chains) pass
            // the filter below, since both counts are 3 and every stored name and chain occurs
            // among the appointments; stored A, B, C fails because C is absent.
            var hasNullName = appointmentNames.Contains(null);

            // Positions match as sets, not pairs. The count must equal the number of appointments.
            // Each stored name must appear among the appointment names, and each chain
            // among the chains, irrespective of order.
            existingEmployees = existingEmployees
                .Where(e =>
                    e.PositionsListMapped.Count == groupChains.Count &&
                    e.PositionsListMapped.All(x => appointmentNames.Contains(x.Name) || (x.Name == null && hasNullName)) &&
                    e.PositionsListMapped.All(x => groupChains.Contains(x.GroupChain) || (x.GroupChain == null && hasNullChain))
                );

            // The employee number is compared last, again with null folded to empty on both sides.
            existingEmployees = existingEmployees
                .Where(e =>
                    (e.Number ?? string.Empty) == (employee.Number ?? string.Empty)
                );
            // With several matches, the first in the query's default order is returned; with none,
            // null.
            return existingEmployees.FirstOrDefault();
        }

        /// <summary>
        /// Reads the appointment's first group path (null when it has none) and reuses a stored
        /// position with the same name and chain; otherwise it returns a new position object
        /// without saving it.
        /// </summary>
        protected virtual CachedEmployeePositionSchema GetOrCreateCachedPosition(IRepository<CachedEmployeePositionSchema, int> positionsRepository, Appointment appointment)
        {
            var appointmentGroups = _appointmentGroupRepository.GetAll(
                new AppoinmentGroupFilter()
                {
                    AppointmentIds = new List<int>() { appointment.Id }
                });
            var groupChain = appointmentGroups.Select(x => x.GroupPath).FirstOrDefault();
            var appointmentName = appointment.Name;

            var existingPosition = positionsRepository.FirstOrDefault(p => p.Name == appointmentName && p.GroupChain == groupChain);
            if (existingPosition != null)
                return existingPosition;

            return new CachedEmployeePositionSchema
            {
                Name = appointmentName,
                GroupChain = groupChain
            };
        }

        /// <summary>
        /// Copies the employee's fields into a new record, with GivenName going to ThirdName, then
        /// attaches company, placement and positions; the record itself is not saved here.
        /// </summary>
        protected virtual CachedEmployeeSchema CreateCachedEmployee(Employee employee)
        {
            var cachedEmployee = new CachedEmployeeSchema
            {
                Name = employee.Name,
                Surname = employee.Surname,
                ThirdName = employee.GivenName,
                Number = employee.Number,
                Positions = GetEmployeeAppointmentsString(employee),
                IsAnonymous = employee.IsAnonymous,
                Snils = employee.Snils,
                Birthday = employee.Birthday,
                Citizenship = employee.Citizenship,
                IdentificationNumber = employee.IdentificationNumber,
                AdditionalProperty_0 = employee.AdditionalProperty_0,
                AdditionalProperty_1 = employee.AdditionalProperty_1,
                AdditionalProperty_2 = employee.AdditionalProperty_2,
                AdditionalProperty_3 = employee.AdditionalProperty_3,
                AdditionalProperty_4 = employee.AdditionalProperty_4,
            };

            var organizationsRepository = _repositoryFactory.CreateFor<CachedCompanySchema, int>();
            // Convert.ToString gives an empty string for a null company, so a missing company
            // skips this; otherwise the test rests on the company's string form, not on its Name.
            if (!string.IsNullOrWhiteSpace(Convert.ToString(employee.Company)))
            {
                cachedEmployee.CompanyMapped = GetOrCreateCachedCompany(organizationsRepository, employee.Company);
            }

            var placementsRepository = _repositoryFactory.CreateFor<CachedPlacementSchema, int>();
            // The placement's string form, not a Name property, becomes the stored placement name.
            var newPlacement = Convert.ToString(employee.Placement);
            if (!string.IsNullOrWhiteSpace(newPlacement))
            {
                cachedEmployee.PlacementMapped = GetOrCreateCachedPlacement(placementsRepository, newPlacement);
            }

            var positionsRepository = _repositoryFactory.CreateFor<CachedEmployeePositionSchema, int>();
            // All appointments are added here, including those with blank names, as the lookup
            // counts them all.
            foreach (var appointment in employee.Appointments)
            {
                // One entry per appointment, in appointment order; two appointments with the same
                // name and chain give two entries.
                var cachedPosition = GetOrCreateCachedPosition(positionsRepository, appointment);
                cachedEmployee.PositionsListMapped.Add(cachedPosition);
            }

            return cachedEmployee;
        }

        /// <summary>
        /// Matches by exact name and by INN with null folded to empty. When there is no match, it
        /// inserts a new row through the optimistic-lock repository and reads it back with the same
        /// filter, so the returned object comes from the repository and is not the instance just
        /// inserted; if the read-back finds nothing, null is returned.
        /// </summary>
        protected virtual CachedCompanySchema GetOrCreateCachedCompany(IRepository<CachedCompanySchema, int> repository,
            Company company)
        {
            var companyINN = company.INN ?? string.Empty;

            var organization = repository
                .FirstOrDefault(c => c.Name == company.Name && (c.INN ?? string.Empty) == companyINN);
            if (organization != null)
                return organization;

            organization = new CachedCompanySchema
            {
                Name = company.Name,
                INN = company.INN
            };
            _optimisticLockDisconnectedCachedCompanySchemaRepository.Insert(organization);
            return repository
                .FirstOrDefault(c => c.Name == company.Name && (c.INN ?? string.Empty) == companyINN);
        }

        /// <summary>
        /// Same pattern as the company case, keyed only on the exact placement name.
        /// </summary>
        protected virtual CachedPlacementSchema GetOrCreateCachedPlacement(IRepository<CachedPlacementSchema, int> repository,
            String name)
        {
            var placement = repository
                .FirstOrDefault(c => c.Name == name);
            if (placement != null)
                return placement;

            placement = new CachedPlacementSchema
            {
                Name = name
            };
            _optimisticLockDisconnectedCachedPlacementSchemaRepository.Insert(placement);
            return repository
                .FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// Returns the stored match if there is one, else builds a record and saves it through the
        /// same repository used for the lookup. Company and placement rows may already have been
        /// inserted before this Save runs.
        /// </summary>
        public virtual CachedEmployeeSchema GetOrCreateCachedEmployee(Employee employee)
        {
            var employeesRepository = _repositoryFactory.CreateFor<CachedEmployeeSchema, int>();

            var existingEmployee = GetExistingCachedEmployee(employeesRepository, employee);
            if (existingEmployee != null)
                return existingEmployee;
            
            existingEmployee = CreateCachedEmployee(employee);
            employeesRepository.Save(existingEmployee);
            return existingEmployee;
        }
    }
}
