/*
 * Collects into one EmployeesBulkUploadParams what a bulk employee save is checked against: the
 * node's companies, placements, appointments, employees and employee-appointment links. It also
 * holds the four required-field flags and the allowed company names given at construction. Create
 * reads all of these again on each call. It reads companies and placements first, because the
 * employee read takes them keyed by Id.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Reads the params of a bulk save of employees from a node's database.
    /// </summary>
    public class DefaultEmployeesBulkUploadParamsFromDbFactory
    {
        /// <summary>
        /// Each repository here reads the node's database; Create calls each one it uses once per
        /// call.
        /// </summary>
        private readonly DisconnectedCompanyRepository _companyRepository;
        private readonly DisconnectedPlacementRepository _placementRepository;
        private readonly DisconnectedEmployeeRepository _employeeRepository;
        private readonly DisconnectedAppointmentRepository _appointmentRepository;
        private readonly DisconnectedEmployeeAppointmentRepository _employeeAppointmentRepository;
        private readonly DisconnectedProfileRepositoryForEmployeeBulkRepository _profileRepository;
        /// <summary>
        /// Each provider answers one required-field question, and Create asks it again on every
        /// call.
        /// </summary>
        private readonly ISnilsRequirementProvider _snilsRequirementProvider;
        private readonly IBirthdayRequirementProvider _birthdayRequirementProvider;
        private readonly IAppointmentRequirementProvider _appointmentRequirementProvider;
        private readonly DefaultCompanyRequirementProvider _companyRequirementProvider;
        private readonly IUserFieldsSettingsProvider _userFieldsSettingsProvider;
        /// <summary>
        /// Handed to the params as given: the same collection object, not a copy.
        /// </summary>
        private readonly ICollection<string> _allowedCompaniesNames;

        /// <summary>
        /// Stores its dependencies as given; none of them is checked for null here.
        /// </summary>
        public DefaultEmployeesBulkUploadParamsFromDbFactory(DisconnectedCompanyRepository companyRepository,
                                                             DisconnectedPlacementRepository placementRepository,
                                                             DisconnectedEmployeeRepository employeeRepository,
                                                             DisconnectedAppointmentRepository appointmentRepository,
                                                             DisconnectedEmployeeAppointmentRepository employeeAppointmentRepository,
                                                             DisconnectedProfileRepositoryForEmployeeBulkRepository profileRepository,
                                                             ISnilsRequirementProvider snilsRequirementProvider,
                                                             IBirthdayRequirementProvider birthdayRequirementProvider,
                                                             IAppointmentRequirementProvider appointmentRequirementProvider,
                                                             DefaultCompanyRequirementProvider companyRequirementProvider,
                                                             IUserFieldsSettingsProvider userFieldsSettingsProvider,
                                                             ICollection<string> allowedCompaniesNames)
        {
            _companyRepository = companyRepository;
            _placementRepository = placementRepository;
            _employeeRepository = employeeRepository;
            _appointmentRepository = appointmentRepository;
            _employeeAppointmentRepository = employeeAppointmentRepository;
            _profileRepository = profileRepository;
            _snilsRequirementProvider = snilsRequirementProvider;
            _birthdayRequirementProvider = birthdayRequirementProvider;
            _appointmentRequirementProvider = appointmentRequirementProvider;
            _companyRequirementProvider = companyRequirementProvider;
            _userFieldsSettingsProvider = userFieldsSettingsProvider;
            _allowedCompaniesNames = allowedCompaniesNames;
        }

        /// <summary>
        /// The node's employees come with their company and placement (their appointments are not
        /// read).
        /// </summary>
        public EmployeesBulkUploadParams Create()
        {
            // The cast only tells the compiler which GetAll overload receives the null argument.
            var companies = _companyRepository.GetAll((IReadOnlyCollection<string>)null);
            var placements = _placementRepository.GetAll((IReadOnlyCollection<string>)null);
            // Employees are read with the companies and placements just read, keyed by Id, so each
            // employee can come with its company and placement. ToDictionary throws
            // ArgumentException when two companies or two placements share an Id. The
            // required-field flags are asked for after the repositories are read.
            return new EmployeesBulkUploadParams
            {
                Companies = companies,
                Placements = placements,
                Appointments = _appointmentRepository.GetAll((ICollection<int>)null),
                Employees = _employeeRepository.GetAll(companies.ToDictionary(c => c.Id), null, null, null, placements.ToDictionary(p => p.Id)),
                EmployeeAppointments = _employeeAppointmentRepository.GetAll((ICollection<System.Guid>)null),
                IsSnilsRequired = _snilsRequirementProvider.IsSnilsRequired(),
                IsBirthdayRequired = _birthdayRequirementProvider.IsBirthdayRequired(),
                IsAppointmentRequired = _appointmentRequirementProvider.IsAppointmentRequired(),
                IsCompanyRequired = _companyRequirementProvider.IsCompanyRequired(),
                AllowedCompaniesNames = _allowedCompaniesNames
            };
        }
    }
}
