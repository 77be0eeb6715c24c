/*
 * Copies employees from another node into this one. First it reads a snapshot of this node through
 * DefaultEmployeesBulkUploadParamsFromDbFactory. It then checks each employee against that
 * snapshot and the node's required fields, and resolves each accepted employee's company,
 * placement and appointments to this node's rows, creating any that are missing. After the loop,
 * the accepted employees are inserted or updated, their appointment links replaced and their
 * further companies added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// Saves employees in bulk into a node's database through its disconnected repositories.
    /// </summary>
    public class EmployeeBulkRepository
    {
        private readonly DisconnectedEmployeeRepository _employeeRepository;
        private readonly DisconnectedEmployeeAppointmentRepository _employeeAppointmentRepository;
        private readonly DisconnectedCompanyRepository _companyRepository;
        private readonly DisconnectedAppointmentRepository _appointmentRepository;
        private readonly DisconnectedPlacementRepository _placementRepository;
        /// <summary>
        /// The only repository used here that writes employee rows.
        /// </summary>
        private readonly RemovableProfilesAndStudyFlowDisconnectedEmployeeRepository _savedEmployeeRepository;
        private readonly ISnilsValidator _snilsValidator;
        private readonly DisconnectedEmployeeProfileRepository _employeeProfileRepository;
        private readonly DisconnectedEmployeeSubCompanyRepository _subCompanyRepository;
        private readonly DefaultEmployeeSecurityValidator _securityValidator;
        /// <summary>
        /// Gives the snapshot read at the start of each transfer.
        /// </summary>
        private readonly DefaultEmployeesBulkUploadParamsFromDbFactory _uploadParamsFactory;

        public EmployeeBulkRepository(DisconnectedEmployeeRepository employeeRepository,
                                      DisconnectedEmployeeAppointmentRepository employeeAppointmentRepository,
                                      DisconnectedCompanyRepository companyRepository,
                                      DisconnectedAppointmentRepository appointmentRepository,
                                      DisconnectedPlacementRepository placementRepository,
                                      RemovableProfilesAndStudyFlowDisconnectedEmployeeRepository savedEmployeeRepository,
                                      ISnilsValidator snilsValidator,
                                      DisconnectedEmployeeProfileRepository employeeProfileRepository,
                                      DisconnectedEmployeeSubCompanyRepository subCompanyRepository,
                                      DefaultEmployeeSecurityValidator securityValidator,
                                      DefaultEmployeesBulkUploadParamsFromDbFactory uploadParamsFactory)
        {
            _employeeRepository = employeeRepository;
            _employeeAppointmentRepository = employeeAppointmentRepository;
            _companyRepository = companyRepository;
            _appointmentRepository = appointmentRepository;
            _placementRepository = placementRepository;
            _savedEmployeeRepository = savedEmployeeRepository;
            _snilsValidator = snilsValidator;
            _employeeProfileRepository = employeeProfileRepository;
            _subCompanyRepository = subCompanyRepository;
            _securityValidator = securityValidator;
            _uploadParamsFactory = uploadParamsFactory;
        }

        /// <summary>
        /// Saves employees of another node into this one: their company, placement, appointments and
        /// further companies are matched here by name (and added when missing); an employee already
        /// here (same Id) is updated, losing its profile and study flow links. An employee that
        /// fails a check (a login or a personnel number and company of another employee here, the
        /// SNILS, a required field, the allowed companies) is not saved: its Id goes to
        /// DoNotUpdateEmployees, its login to FailedEmployeesLogins (and its number to
        /// FailedPersonnelNumbers when that is the fault).
        /// </summary>
        public EmployeesSaveResult TransferFromOtherNode(ICollection<Employee> employees)
        {
            var result = new EmployeesSaveResult();
            // Read once per call. Employees saved by this call are not added to its Employees, so
            // each check compares only with employees already here when the call began.
            var uploadParams = _uploadParamsFactory.Create();
            var messages = result.SaveResultMessages;
            var toInsert = new List<Employee>();
            var toUpdate = new List<Employee>();

            foreach (var employee in employees)
            {
                // Leaving out the same Id stops an employee being updated from clashing with its
                // own stored row.
                var others = uploadParams.Employees.Where(e => e.Id != employee.Id).ToList();
                var faults = new List<SaveMessages>();
                // Logins are compared ignoring case, so "abc" clashes with "ABC"; an empty login
                // is never checked.
                if (!string.IsNullOrEmpty(employee.Login) && others.Any(e => string.Equals(e.Login, employee.Login, StringComparison.OrdinalIgnoreCase)))
                    faults.Add(messages.FailSameLogin);
                // A personnel number clashes only together with the same company name. Two
                // employees with no company count as the same company, since both names are null.
                var sameNumber = !string.IsNullOrEmpty(employee.Number) && others.Any(e => e.Number == employee.Number && e.Company?.Name == employee.Company?.Name);
                if (sameNumber)
                    faults.Add(messages.FailSameNumberAndCompany);
                // The lookup returns the Id of another employee whose stored SNILS, trimmed and
                // lower-cased, equals the value passed in, or Guid.Empty when there is none.
                var snilsValidation = _snilsValidator.IsValid(employee, s => others.FirstOrDefault(e => e.Snils != null && e.Snils.Trim().ToLower() == s)?.Id ?? Guid.Empty);
                if (snilsValidation == SnilsValidationResult.BadFormat)
                    faults.Add(messages.FailedBadFormatSnils);
                if (snilsValidation == SnilsValidationResult.SameSnils)
                    faults.Add(messages.FailedSameSnils);
                if (uploadParams.IsSnilsRequired && string.IsNullOrWhiteSpace(employee.Snils))
                    faults.Add(messages.FailedSnilsRequired);
                if (uploadParams.IsBirthdayRequired && employee.Birthday == null)
                    faults.Add(messages.FailedBirthdayRequired);
                if (uploadParams.IsAppointmentRequired && (employee.Appointments == null || employee.Appointments.Count == 0))
                    faults.Add(messages.FailedAppointmentRequired);
                if (uploadParams.IsCompanyRequired && employee.Company == null)
                    faults.Add(messages.FailedCompanyRequired);

                // Each fault found counts once and adds its own message, so one employee can
                // appear under several faults.
                foreach (var fault in faults)
                {
                    fault.Count++;
                    fault.Messages.Add(new SaveMessage { Identity = employee.Id.ToString(), Message = string.Format(I18N.Domain.Employee.EmployeeNotMigrated, employee.Login) });
                }
                // The security check runs only when no other fault was found, since || stops at
                // the first true operand.
                if (faults.Count > 0 || !_securityValidator.IsAllowed(employee, uploadParams, result))
                {
                    result.FailedCount++;
                    result.DoNotUpdateEmployees.Add(employee.Id);
                    result.FailedEmployeesLogins.Add(employee.Login);
                    if (sameNumber)
                        result.FailedPersonnelNumbers.Add(employee.Number);
                    continue;
                }

                // A company created here is written to the database at once, before any employee
                // is saved. Its INN is copied and it is made active.
                employee.Company = employee.Company == null ? null : GetOrAdd(uploadParams.Companies, c => c.Name, employee.Company.Name, () => new Company { Name = employee.Company.Name, INN = employee.Company.INN, IsActive = true }, _companyRepository.Insert);
                employee.Placement = employee.Placement == null ? null : GetOrAdd(uploadParams.Placements, p => p.Name, employee.Placement.Name, () => new Placement { Name = employee.Placement.Name, IsActive = true }, _placementRepository.Insert);
                // Say two accepted employees both have a missing appointment "X". The first
                // creates and inserts it, and GetOrAdd appends it to uploadParams.Appointments, so
                // the second gets the same object.
                employee.Appointments = (employee.Appointments ?? new List<Appointment>())
                    .Select(a => GetOrAdd(uploadParams.Appointments, t => t.Name, a.Name, () => new Appointment { Name = a.Name, IsActive = true, IsPrivate = a.IsPrivate }, _appointmentRepository.Insert))
                    .ToList();
                // The main appointment is picked again by name from the resolved list; if that
                // name is not among Appointments, it becomes null.
                employee.Appointment = employee.Appointment == null ? null : employee.Appointments.FirstOrDefault(a => a.Name == employee.Appointment.Name);
                (uploadParams.Employees.Any(e => e.Id == employee.Id) ? toUpdate : toInsert).Add(employee);
            }

            _savedEmployeeRepository.Insert(toInsert.ToArray());
            _savedEmployeeRepository.Update(toUpdate.ToArray());
            var saved = toInsert.Concat(toUpdate).ToList();
            // Old appointment links are removed only for updated employees, using the links read
            // at the start; inserted employees had none in the snapshot.
            _employeeAppointmentRepository.Remove(uploadParams.EmployeeAppointments.Where(l => toUpdate.Any(e => e.Id == l.EmployeeId)).ToArray());
            // Every saved employee then gets one link per resolved appointment, each with the Id
            // of this node's appointment.
            _employeeAppointmentRepository.Insert(saved.SelectMany(e => e.Appointments.Select(a => new EmployeeAppointment { EmployeeId = e.Id, AppointmentId = a.Id })).ToArray());
            // Each further company is passed as an Employee that carries only the employee's Id
            // and a new Company copying name, INN and IsActive. Null entries are skipped.
            _subCompanyRepository.Insert(saved.SelectMany(e => (e.Companies ?? new List<Company>()).Where(c => c != null)
                .Select(c => new Employee { Id = e.Id, Company = new Company { Name = c.Name, INN = c.INN, IsActive = c.IsActive } })).ToArray());
            // Failures were counted in the loop; this counts the employees written.
            result.SuccessfullyCount = saved.Count;
            return result;
        }

        /// <summary>
        /// The first of the node's entities with the name, or a new one added to the node (and to
        /// the list).
        /// </summary>
        private static T GetOrAdd<T>(ICollection<T> existing, Func<T, string> nameOf, string name, Func<T> create, Action<T[]> insert) where T : class
        {
            // Names are compared exactly, case included, and the first match wins.
            var found = existing.FirstOrDefault(e => nameOf(e) == name);
            if (found != null)
                return found;
            var added = create();
            // The new row is written before it is returned.
            insert(new[] { added });
            // Appending the row lets later employees of the same batch find it. The collection
            // must accept Add, which a read-only collection does not.
            existing.Add(added);
            return added;
        }
    }
}
