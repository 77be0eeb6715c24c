/*
 * Finds a cached employee record that matches an employee, or builds one and adds it to the
 * in-memory employee collection. The lookup narrows the collection step by step: personal fields
 * first, then company, then placement, then the set of positions derived from the employee's
 * appointments and their group paths. Building a record copies the same fields and links company
 * and placement through the injected factories. It also creates or reuses one position per
 * appointment in the position collection. New records are added to the shared collections, so a
 * second call with the same data finds what the first call created.
 */
namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using JALNOTIX.Core.Data;

    using Calvanex.Domain.Exam.NHibernate.Schema;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Domain.LearningCenter.NotPersisted;
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;

    /// <summary>Interacting with data source</summary>
    public class DisconnectedCachedEmployeeFactory
    {
        /// <summary>Interacting with data source</summary>
        private readonly ICollection<CachedEmployeeSchema> _cachedEmployeeRepository;

        /// <summary>Interacting with data source</summary>
        private readonly ICollection<CachedEmployeePositionSchema> _cachedEmployeePositionRepository;

        /// <summary>Interacting with data source</summary>
        private readonly IDisconnectedCachedCompanyFactory _cachedCompanyFactory;

        /// <summary>Interacting with data source</summary>
        private readonly IDisconnectedCachedPlacementFactory _cachedPlacementFactory;

        /// <summary>Interacting with data source</summary>
        private readonly ICollection<AppoinmentGroup> _appoinmentGroupRepository;

        /// <summary>Interacting with data source</summary>
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter>
            _appointmentGroupRepository;

        /// <summary>Initializes a new instance of the <see cref="DisconnectedCachedEmployeeFactory"/> class.</summary>
        /// <param name="cachedEmployeeRepository">Interacting with data source</param>
        /// <param name="cachedEmployeePositionRepository">Interacting with data source</param>
        /// <param name="appoinmentGroupRepository">Interacting with data source</param>
        /// <param name="cachedCompanyFactory">Interacting with data source</param>
        /// <param name="cachedPlacementFactory">Interacting with data source</param>
        /// <param name="appointmentGroupRepository">Interacting with data source</param>
        public DisconnectedCachedEmployeeFactory(
            ICollection<CachedEmployeeSchema> cachedEmployeeRepository,
            ICollection<CachedEmployeePositionSchema> cachedEmployeePositionRepository,
            ICollection<AppoinmentGroup> appoinmentGroupRepository,
            IDisconnectedCachedCompanyFactory cachedCompanyFactory,
            IDisconnectedCachedPlacementFactory cachedPlacementFactory, 
            IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository)
        {
            // Every dependency is required; a null argument throws before any field is set.
            if (cachedEmployeeRepository == null)
            {
                throw new ArgumentNullException(nameof(cachedEmployeeRepository));
            }

            if (cachedEmployeePositionRepository == null)
            {
                throw new ArgumentNullException(nameof(cachedEmployeePositionRepository));
            }

            if (appoinmentGroupRepository == null)
            {
                throw new ArgumentNullException(nameof(appoinmentGroupRepository));
            }

            if (cachedCompanyFactory == null)
            {
                throw new ArgumentNullException(nameof(cachedCompanyFactory));
            }

            if (cachedPlacementFactory == null)
            {
                throw new ArgumentNullException(nameof(cachedPlacementFactory));
            }

            if (appointmentGroupRepository == null)
            {
                throw new ArgumentNullException(nameof(appointmentGroupRepository));
            }

            this._cachedEmployeeRepository = cachedEmployeeRepository;
            this._cachedCompanyFactory = cachedCompanyFactory;
            this._cachedPlacementFactory = cachedPlacementFactory;
            this._cachedEmployeePositionRepository = cachedEmployeePositionRepository;
            // Two group sources are kept: the filtered repository is queried during lookup, while
            // this collection is searched directly when positions are created; both take the first
            // group path found for an appointment.
            this._appoinmentGroupRepository = appoinmentGroupRepository;
            this._appointmentGroupRepository = appointmentGroupRepository;
        }

        /// <summary>Create or update employee</summary>
        /// <param name="employee">New reference</param>
        /// <returns>Entity</returns>
        public CachedEmployeeSchema GetOrCreateCachedEmployee(Employee employee)
        {
            // The lookup runs first, so an existing record is returned unchanged; only on a miss
            // is a record built and added.
            var cachedEmployee = this.GetExistingCachedEmployee(employee);

            if (cachedEmployee == null)
            {
                cachedEmployee = this.CreateCachedEmployee(employee);

                // The new record is added only after its company, placement and positions are
                // resolved, and those steps may already have added their own records to their
                // collections.
                this._cachedEmployeeRepository.Add(cachedEmployee);
            }

            return cachedEmployee;
        }

        private CachedEmployeeSchema GetExistingCachedEmployee(Employee employee)
        {
            // Values are copied into locals before the query, which compares them with ==, so a
            // null value matches only a stored null; Number is not compared, though creation
            // copies it.
            var firstName = employee.Name;
            var surname = employee.Surname;
            var thirdName = employee.GivenName;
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

            // The Where calls below are deferred and chained; the employee collection is not
            // enumerated until FirstOrDefault at the end, which returns the first record that
            // passes every filter.
            var enumerableOfEmployees = _cachedEmployeeRepository
                .Where(
                    e => e.Name == firstName && e.Surname == surname
                                             && e.ThirdName == thirdName
                                             && e.IsAnonymous == isAnonymous
                                             && e.Snils == snils
                                             && e.Birthday == birthday
                                             && e.IdentificationNumber == identificationNumber
                                             && e.Citizenship == citizenship
                                             && e.AdditionalProperty_0 == additionalProperty_0
                                             && e.AdditionalProperty_1 == additionalProperty_1
                                             && e.AdditionalProperty_2 == additionalProperty_2
                                             && e.AdditionalProperty_3 == additionalProperty_3
                                             && e.AdditionalProperty_4 == additionalProperty_4);

            // A company only counts when it has a non-blank name, the same condition under which
            // creation links one; otherwise only records with no company match. The INN gets the
            // same null-to-empty change the company factory applies, so a company whose INN is
            // null matches a record linked to a company whose INN is "".
            if (employee.Company != null && !string.IsNullOrWhiteSpace(employee.Company.Name))
            {
                var companyName = employee.Company.Name;
                var companyInn = employee.Company.INN ?? string.Empty;

                enumerableOfEmployees = enumerableOfEmployees
                    .Where(e => e.CompanyMapped != null
                                && e.CompanyMapped.Name == companyName
                                && e.CompanyMapped.INN == companyInn);
            }
            else
            {
                enumerableOfEmployees = enumerableOfEmployees
                    .Where(e => e.CompanyMapped == null);
            }

            // Placement follows the same rule as company but is compared by name only: a missing
            // or blank-named placement matches only records without one.
            if (employee.Placement != null && !string.IsNullOrWhiteSpace(employee.Placement.Name))
            {
                var placementName = employee.Placement.Name;

                enumerableOfEmployees = enumerableOfEmployees
                    .Where(e => e.PlacementMapped != null
                                && e.PlacementMapped.Name == placementName);
            }
            else
            {
                enumerableOfEmployees = enumerableOfEmployees.Where(e => e.PlacementMapped == null);
            }
                
            // Every appointment takes part in the lookup, as every one gets a position on creation.
            var allIdentifiers = employee.Appointments
                                             .Select(a => a.Id)
                                             .ToList();

            // Each appointment supplies its name and the path of its first group record, or null
            // when it has none, for the position comparison.
            var groups = this._appointmentGroupRepository.GetAll(new AppoinmentGroupFilter { AppointmentIds = allIdentifiers }).ToList();

            // For each appointment, the first group whose AppointmentId equals its Id gives the
            // path, and an appointment with no group gets null. For example, Welder with group
            // path "A/B" and Fitter with no group give "A/B" and null, and the null then matches
            // positions stored with a null chain.
            var pairs = employee.Appointments
                                .Select(a => new
                                                 {
                                                     GroupPath = groups.Where(g => g.AppointmentId == a.Id).Select(g => g.GroupPath).FirstOrDefault(),
                                                     AppointmentName = a.Name
                                                 })
                                .ToList();

            // Both lists keep one entry per appointment, duplicates included, so the count check
            // compares against the number of appointments.
            var groupChains = pairs.Select(x => x.GroupPath).ToList();

            var appointmentNames = pairs.Select(x => x.AppointmentName).ToList();

            // The stored position count must equal the number of appointments. Each stored name
            // must appear among the appointment names, and each chain among the group paths. Names
            // and chains are checked separately, not as pairs.
            enumerableOfEmployees =
                enumerableOfEmployees.Where(
                    e => e.PositionsListMapped.Count == groupChains.Count
                         && e.PositionsListMapped.All(x => appointmentNames.Contains(x.Name))
                         && e.PositionsListMapped.All(x => groupChains.Contains(x.GroupChain)));

            // Null when no record passes, which makes GetOrCreateCachedEmployee build a new one.
            return enumerableOfEmployees.FirstOrDefault();
        }

        private CachedEmployeeSchema CreateCachedEmployee(Employee employee)
        {
            // Id is left at 0 here, and Positions gets the appointments as one string, or null
            // when that string is blank.
            var cachedEmployeeSchema = new CachedEmployeeSchema()
                                           {
                                               Id = default(int),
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
                                               AdditionalProperty_4 = employee.AdditionalProperty_4
                                           };

            var company = employee.Company;

            // Company and placement are linked only when they have a non-blank name; this matches
            // the lookup, which expects no link in those cases.
            if (company != null && !string.IsNullOrWhiteSpace(company.Name))
            {
                cachedEmployeeSchema.CompanyMapped = this._cachedCompanyFactory.GetOrCreateCachedCompany(company);
            }

            var placement = employee.Placement;

            if (placement != null && !string.IsNullOrWhiteSpace(placement.Name))
            {
                cachedEmployeeSchema.PlacementMapped = this._cachedPlacementFactory.GetOrCreateCachedPlacement(placement);
            }

            var positions = employee.Appointments;

            // One position is added per appointment, in appointment order. Two appointments with
            // the same name and group path get the same position object, so the list holds it
            // twice and its count still equals the appointment count.
            foreach (var position in positions)
            {
                CachedEmployeePositionSchema positionSchema = this.GetOrCreateCachedPosition(position);
                cachedEmployeeSchema.PositionsListMapped.Add(positionSchema);
            }

            return cachedEmployeeSchema;
        }

        private string GetEmployeeAppointmentsString(Employee employee)
        {
            // For example, an empty or whitespace-only string becomes null, so such records store
            // null rather than blanks.
            var positions = employee.AppointmentsToString();

            if (string.IsNullOrWhiteSpace(positions))
            {
                positions = null;
            }

            return positions;
        }

        private CachedEmployeePositionSchema GetOrCreateCachedPosition(Appointment appointment)
        {
            var name = appointment.Name;

            // The first group record for the appointment gives the chain, or null when there is
            // none, which is the same rule the lookup uses.
            var groupChain = this._appoinmentGroupRepository
                .Where(x => x.AppointmentId == appointment.Id)
                .Select(x => x.GroupPath)
                .FirstOrDefault();


            // Positions are shared across employees: an existing one with equal name and chain is
            // returned instead of a new one, and a new one is added to the collection so later
            // appointments reuse it.
            var existPosition = _cachedEmployeePositionRepository.FirstOrDefault(p => p.Name == name && p.GroupChain == groupChain);

            if (existPosition != null)
            {
                return existPosition;
            }

            var positionSchema = new CachedEmployeePositionSchema()
                                     {
                                         Id = default(int),
                                         Name = name,
                                         GroupChain = groupChain
                                     };
                    
            this._cachedEmployeePositionRepository.Add(positionSchema);
            
            return positionSchema;
        }
    }
}
