/*
 * Handles rotation requests that move an employee's next test date for one or more profiles, in
 * four request shapes. The three single-employee handlers open a unit of work, read and change
 * ProfileResultSchema rows through the repository factory, and commit; the by-name and by-position
 * handlers share ShiftProfile, which builds on GetLastProfileResult. The bulk handler first loads
 * companies, employees, profile results, profiles, employee–profile links, groups, appointments
 * and employee–appointment links into in-memory dictionaries through the disconnected
 * repositories. It then walks the workers, creating or editing entities in those dictionaries and
 * collecting them into change sets, and only after the loop writes all inserts, updates and
 * removals before a single commit. The private Create...IfNotExist helpers add to the shared
 * dictionaries, so a later worker in the same request finds entities created for an earlier one.
 */
using log4net;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;
using JALNOTIX.Core.Services;

namespace Calvanex.Service.Implementation.KnowledgeControl.ShiftProfilesService
{
    /// <summary>
    /// Сервис для реализации процедуры ротации сотрудников.
    /// </summary>
    public class ShiftProfilesService : JALNOTIX.Core.ServiceStack.Service.DataServiceBase,
        Contract.KnowledgeControl.Shift.IShiftProfileByName, Contract.KnowledgeControl.Shift.IShiftProfilesByPosition,
        Contract.KnowledgeControl.Shift.IShiftProfileResultById,
        Contract.KnowledgeControl.Shift.IBulkShiftProfilesByNames
    {
        /// <summary>
        /// Repositories used only by the bulk handler, which reads and writes whole sets of rows
        /// through them instead of the unit-of-work repositories.
        /// </summary>
        private readonly IReadOnlyDisconnectedEntityRepository<Profile> _disconnectedProfileRepository;
        private readonly IDisconnectedEmployeeRepository _disconnectedEmployeeRepository;
        private readonly IDisconnectedEmployeeProfileRepository _disconnectedEmployeeProfileRepository;
        private readonly IDisconnectedCompanyByNamesRepository _disconnectedCompanyRepository;
        private readonly IDisconnectedGroupRepository _disconnectedGroupRepository;
        private readonly IDisconnectedReducedProfileResultsRepository _disconnectedReducedProfileResultsRepository;
        private readonly IDisconnectedAppointmentByNamesRepository _disconnectedAppointmentRepository;
        private readonly IDisconnectedEmployeeAppointmentRepository _disconnectedEmployeeAppointmentRepository;

        /// <summary>
        /// All eight disconnected repositories are required: any null one throws
        /// ArgumentNullException before a field is assigned. The unit-of-work and repository
        /// factories go to the base class and serve the single-employee handlers.
        /// </summary>
        public ShiftProfilesService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
            IReadOnlyDisconnectedEntityRepository<Profile> disconnectedProfileRepository,
            IDisconnectedEmployeeRepository disconnectedEmployeeRepository,
            IDisconnectedEmployeeProfileRepository disconnectedEmployeeProfileRepository,
            IDisconnectedCompanyByNamesRepository disconnectedCompanyRepository,
            IDisconnectedGroupRepository disconnectedGroupRepository,
            IDisconnectedAppointmentByNamesRepository disconnectedAppointmentRepository,
            IDisconnectedEmployeeAppointmentRepository disconnectedEmployeeAppointmentRepository,
            IDisconnectedReducedProfileResultsRepository disconnectedReducedProfileResultsRepository)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            if (disconnectedProfileRepository == null) throw new ArgumentNullException(nameof(disconnectedProfileRepository));
            if (disconnectedEmployeeRepository == null) throw new ArgumentNullException(nameof(disconnectedEmployeeRepository));
            if (disconnectedEmployeeProfileRepository == null) throw new ArgumentNullException(nameof(disconnectedEmployeeProfileRepository));
            if (disconnectedCompanyRepository == null) throw new ArgumentNullException(nameof(disconnectedCompanyRepository));
            if (disconnectedGroupRepository == null) throw new ArgumentNullException(nameof(disconnectedGroupRepository));
            if (disconnectedAppointmentRepository == null) throw new ArgumentNullException(nameof(disconnectedAppointmentRepository));
            if (disconnectedEmployeeAppointmentRepository == null) throw new ArgumentNullException(nameof(disconnectedEmployeeAppointmentRepository));
            if (disconnectedEmployeeAppointmentRepository == null) throw new ArgumentNullException(nameof(disconnectedEmployeeAppointmentRepository));
            if (disconnectedReducedProfileResultsRepository == null) throw new ArgumentNullException(nameof(disconnectedReducedProfileResultsRepository));
            _disconnectedProfileRepository = disconnectedProfileRepository;
            _disconnectedEmployeeRepository = disconnectedEmployeeRepository;
            _disconnectedEmployeeProfileRepository = disconnectedEmployeeProfileRepository;
            _disconnectedCompanyRepository = disconnectedCompanyRepository;
            _disconnectedGroupRepository = disconnectedGroupRepository;
            _disconnectedAppointmentRepository = disconnectedAppointmentRepository;
            _disconnectedEmployeeAppointmentRepository = disconnectedEmployeeAppointmentRepository;
            _disconnectedReducedProfileResultsRepository = disconnectedReducedProfileResultsRepository;
        }

        /// <summary>
        /// Получает последний результат тестирования по профилю для сотрудника.
        /// </summary>
        /// <param name="profileResultRepo">Репозиторий для результатов тестирований.</param>
        /// <param name="profileId">Id профиля.</param>
        /// <param name="employeeId">Id сотрудника.</param>
        /// <returns>Результат тестирования.</returns>
        protected virtual ProfileResultSchema GetLastProfileResult(IRepository<ProfileResultSchema, int> profileResultRepo, int profileId, Guid employeeId)
        {
            // Returns the employee's non-deleted result for the profile with the latest
            // DatePassed, or null when there is none.
            return profileResultRepo
                .Where(r => r.ConcreteProfileId == profileId && r.ConcreteEmployeeId == employeeId && !r.IsDeleted)
                .OrderByDescending(r => r.DatePassed)
                .FirstOrDefault();
        }

        /// <summary>
        /// Создает результат прохождения теста в таблице profileresults для смены.
        /// </summary>
        /// <param name="profileResultRepo">Репозиторий для результатов тестирований.</param>
        /// <param name="shiftRequest">Запрос ротации.</param>
        /// <param name="profileId">Id профиля.</param>
        /// <returns>Результат тестирования.</returns>
        protected virtual ProfileResult ShiftProfile(IRepository<ProfileResultSchema, int> profileResultRepo, ShiftProfilesBase shiftRequest, int profileId)
        {
            // An existing latest result only gets its NextDate moved. With no result, a temporary
            // row is created so that a row carries the new date.
            var result = GetLastProfileResult(profileResultRepo, profileId, shiftRequest.EmployeeId);

            if (result == null)
            {
                result = new ProfileResultSchema
                {
                    ConcreteEmployeeId = shiftRequest.EmployeeId,
                    ConcreteProfileId = profileId,
                    NextDate = shiftRequest.NextDate,
                    IsTemporary = true,
                    Timestamp = DateTime.Now
                };
                // Save registers the new row inside the unit of work opened by the calling Post
                // handler.
                profileResultRepo.Save(result);
            }
            else
            {
                // No Save call follows for an existing row. The calling handler commits its unit
                // of work after this returns.
                result.NextDate = shiftRequest.NextDate;
            }

            // IsPrimary is the inverse of IsTemporary. A placeholder created above reports false,
            // and an earlier real result reports true.
            return new ProfileResult { IsPrimary = !result.IsTemporary, ProfileResultId = result.Id };
        }

        /// <summary>
        /// Метод обработки запроса ротации.
        /// </summary>
        /// <param name="request">Запрос.</param>
        /// <returns>Ответ.</returns>
        public ShiftProfileByNameResponse Post(ShiftProfileByName request)
        {
            // Checks the employee, resolves the profile by name, shifts its result and attaches
            // the profile to the employee, all before one Commit. A throw from any check skips the
            // commit.
            using (var uow = UnitOfWork.Create())
            {
                var profileResultRepo = RepositoryFactory.CreateFor<ProfileResultSchema, int>();
                var profileRepo = RepositoryFactory.CreateFor<Profile, int>();
                var employeeRepo = RepositoryFactory.CreateFor<Employee, Guid>();

                // Throws InvalidOperationException if no employee has this Id, before anything is
                // read or changed.
                EnsureEmployeeExists(request.EmployeeId);

                // Takes the first profile whose Name equals the request's ProfileName. An unknown
                // name throws.
                var profile = profileRepo.FirstOrDefault(p => p.Name == request.ProfileName);
                if (profile == null) throw new InvalidOperationException($"Profile \"{request.ProfileName}\" doesn't exist");

                var res = ShiftProfile(profileResultRepo, request, profile.Id);

                // The entity itself is loaded here because its Profiles collection is needed
                // below.
                var emp = employeeRepo.FirstOrDefault(e => e.Id == request.EmployeeId);
                if (emp == null) throw new InvalidOperationException($"Employee with id {request.EmployeeId} doesn't exist ");
                // Adds the profile only when the employee has no profile with that name, so
                // repeating the request does not add it twice.
                if (emp.Profiles.All(p => p.Name != request.ProfileName)) emp.AddProfile(profile);

                uow.Commit();

                return new ShiftProfileByNameResponse { ProfileResult = res };
            }
        }

        /// <summary>
        /// Метод обработки запроса ротации.
        /// </summary>
        /// <param name="request">Запрос.</param>
        /// <returns>Ответ.</returns>
        public ShiftProfilesByPositionResponse Post(ShiftProfilesByPosition request)
        {
            // No employee existence check is made here. An unknown employee or position yields no
            // profile ids, so the response holds an empty array.
            using (var uow = UnitOfWork.Create())
            {
                var profileResultRepo = RepositoryFactory.CreateFor<ProfileResultSchema, int>();

                // Collects the ids of all profiles on the employee's appointments whose Name
                // equals the requested position. Example: two matching appointments that both
                // include profile 7 give 7 once, so it is shifted once.
                var allProfilesIdByPositionAndEmployeeId = RepositoryFactory.CreateFor<Employee, Guid>()
                    .Where(e => e.Id == request.EmployeeId)
                    .SelectMany(e => e.Appointments)
                    .Where(a => a.Name == request.Position)
                    .SelectMany(a => a.Profiles)
                    .Select(p => p.Id)
                    .Distinct();

                // AsEnumerable moves the loop into memory so ShiftProfile can run its own query
                // per id. ToArray forces every shift to run before Commit; a lazy Select would run
                // nothing before the commit.
                var res = allProfilesIdByPositionAndEmployeeId
                    .AsEnumerable()
                    .Select(profileId => ShiftProfile(profileResultRepo, request, profileId))
                    .ToArray();

                uow.Commit();

                return new ShiftProfilesByPositionResponse
                {
                    ProfileResults = res
                };
            }
        }

        /// <summary>
        /// Метод обработки запроса ротации.
        /// </summary>
        /// <param name="request">Запрос.</param>
        /// <returns>Ответ.</returns>
        public ShiftProfileResultByIdResponse Post(ShiftProfileResultById request)
        {
            // Moves NextDate on a result chosen by Id, optionally redirecting to a newer result
            // for the same profile.
            using (var uow = UnitOfWork.Create())
            {
                var profileResultRepo = RepositoryFactory.CreateFor<ProfileResultSchema, int>();

                // The employee must exist, or InvalidOperationException is thrown before the
                // result lookup.
                EnsureEmployeeExists(request.EmployeeId);

                // The result must belong to the requesting employee and not be deleted. Another
                // employee's result id is treated as missing and throws.
                var profileResult = profileResultRepo.FirstOrDefault(
                    r => r.ConcreteEmployeeId == request.EmployeeId && r.Id == request.ProfileResultId && !r.IsDeleted);
                if (profileResult == null) throw new InvalidOperationException("ProfileResult doesn't exist");

                // A latest result with a higher Id than the requested one counts as newer.
                // Example: request 40 and latest 52 puts the date on 52 when
                // AutoUpdateToNewerProfileResult is set; otherwise the request fails as inactual.
                var lastResult = GetLastProfileResult(profileResultRepo, profileResult.ConcreteProfileId, request.EmployeeId);
                if (lastResult.Id > profileResult.Id)
                {
                    if (request.AutoUpdateToNewerProfileResult) profileResult = lastResult;
                    else throw new InvalidOperationException("Profile result is inactual");
                }

                // Only NextDate changes. The result's other fields and its temporary flag stay as
                // they are.
                profileResult.NextDate = request.NextDate;

                uow.Commit();

                // Reports the result that was actually updated, which can differ from the
                // requested ProfileResultId.
                return new ShiftProfileResultByIdResponse
                {
                    ProfileResult = new ProfileResult { IsPrimary = !profileResult.IsTemporary, ProfileResultId = profileResult.Id }
                };
            }
        }

        /// <summary>
        /// Uses Any, so only existence is queried and no Employee entity is loaded.
        /// </summary>
        private void EnsureEmployeeExists(Guid employeeId)
        {
            // Opens a separate repository from the factory rather than taking one from the caller.
            var empExists = RepositoryFactory.CreateFor<Employee, Guid>().Any(e => e.Id == employeeId);
            if (!empExists) throw new InvalidOperationException("Employee doesn't exist");
        }

        /// <summary>
        /// Метод обработки запроса ротации.
        /// </summary>
        /// <param name="request">Запрос.</param>
        /// <returns>Ответ.</returns>
        public BulkShiftProfilesByNamesResponse Post(BulkShiftProfilesByNames request)
        {
            // Loads everything up front, processes workers in memory against dictionaries, then
            // writes all changes in a fixed order and commits once.
            using (var uow = UnitOfWork.Create())
            {
                #region Getting all needed information for processing workers and profiles
                // Companies are keyed by lowercase name. When several share a name, the active one
                // wins, since ordering a bool descending puts true first. Example: inactive "Acme"
                // and active "ACME" both map under "acme" to the active one.
                var disconnectedCompanies = _disconnectedCompanyRepository.GetAll(null);
                var companiesByName = disconnectedCompanies
                    .GroupBy(e => e.Name.ToLower())
                    .ToDictionary(e => e.Key, e => e.OrderByDescending(c => c.IsActive).First());

                var disconnectedEmployees = new List<Employee>();
                var disconnectedProfileResults = new List<ReducedProfileResult>();
                // With workers given, only their employees and profile results are loaded. With a
                // null or empty list, all employees and all profile results are loaded.
                if (request.Workers != null && request.Workers.Any())
                {
                    var workerIds = request.Workers.Select(worker => worker.Id).ToList();
                    while (workerIds.Any())
                    {
                        // Ids are taken in batches of 1000 and removed with Except until none
                        // remain. Example: 2500 ids give batches of 1000, 1000 and 500. Except
                        // also drops repeated ids, so each id is loaded once.
                        var batch = workerIds.Take(1000).ToList();
                        // Each batch also receives all companies keyed by Id.
                        disconnectedEmployees.AddRange(_disconnectedEmployeeRepository.GetAll(batch, disconnectedCompanies.ToDictionary(e => e.Id)).ToList());
                        disconnectedProfileResults.AddRange(_disconnectedReducedProfileResultsRepository.GetAll(batch, true));
                        workerIds = workerIds.Except(batch).ToList();
                    }
                }
                else
                {
                    disconnectedEmployees.AddRange(_disconnectedEmployeeRepository.GetAll(disconnectedCompanies.ToDictionary(e => e.Id)).ToList());
                    disconnectedProfileResults.AddRange(_disconnectedReducedProfileResultsRepository.GetAll(true));
                }
                // ToDictionary throws on a repeated Id, so the employee loads must return each
                // employee once.
                var disconnectedEmployeesById = disconnectedEmployees.ToDictionary(e => e.Id);
                // Scheduled (non-Unscheduled) results per employee, then per profile, keeping the
                // newest by Timestamp with Id as tie-break. Example: two results for profile 3
                // with equal Timestamp and ids 10 and 12 keep 12.
                var fluentProfileResultsByEmployeeId = disconnectedProfileResults
                    .Where(pr => pr.ExamType != ProfileExamType.Unscheduled)
                    .GroupBy(e => e.ConcreteEmployeeId)
                    .ToDictionary(
                        e => e.Key,
                        e => (IDictionary<int, ReducedProfileResult>)e.GroupBy(p => p.ConcreteProfileId)
                            .ToDictionary(
                                g => g.Key,
                                g => g.OrderByDescending(p => p.Timestamp).ThenByDescending(p => p.Id).First())
                    );
                // Unscheduled results are indexed the same way but separately, so each profile
                // loop below touches only its own kind of result.
                var unscheduledProfileResultsByEmployeeId = disconnectedProfileResults
                    .Where(pr => pr.ExamType == ProfileExamType.Unscheduled)
                    .GroupBy(e => e.ConcreteEmployeeId)
                    .ToDictionary(
                        e => e.Key,
                        e => (IDictionary<int, ReducedProfileResult>)e.GroupBy(p => p.ConcreteProfileId)
                            .ToDictionary(
                                g => g.Key,
                                g => g.OrderByDescending(p => p.Timestamp).ThenByDescending(p => p.Id).First())
                    );
                // Profile ids are checked against this map; a worker's unknown profile id is
                // logged and skipped.
                var disconnectedProfilesById = _disconnectedProfileRepository.GetAll().ToDictionary(e => e.Id);
                // Existing employee–profile links as employee Id to profile ids. This map is
                // extended in place as links are created during the loop.
                var employeeProfilesByEmployeeId = _disconnectedEmployeeProfileRepository.GetAll((EmployeeProfileFilter)null)
                    .GroupBy(e => e.EmployeeId)
                    .ToDictionary(e => e.Key, e => (ICollection<int>)e.Select(k => k.ProfileId).ToList());
                // Exam settings keyed by Id are handed to the group load. They also supply the
                // default settings for new groups.
                var disconnectedExamSettings = RepositoryFactory.CreateFor<ExamSettings, int>()
                    .ToDictionary(e => e.Id);
                // Groups are keyed by lowercase name with all same-named groups kept, since the
                // selection below chooses among them by state and parent.
                var disconnectedGroupsByName = _disconnectedGroupRepository
                    .GetAll(disconnectedExamSettings)
                    .GroupBy(e => e.Name.ToLower())
                    .ToDictionary(
                        e => e.Key,
                        e => e.ToList());
                // The configured default group's ExamSettings become the settings for any newly
                // created group. First throws if no loaded group has that id, which aborts the
                // request before any write.
                var defaultGroupId = Calvanex.Configuration.Config.Get<CalvanexConfiguration>(null).DefaultGroup;
                var defaultExamSettingsId = disconnectedGroupsByName.Values
                    .First(g => g.Any(x => x.Id == defaultGroupId))
                    .First(x => x.Id == defaultGroupId)
                    .ExamSettings.Id;
                var defaultExamSettings = disconnectedExamSettings[defaultExamSettingsId];

                // Appointments are keyed by lowercase name; a name can map to several appointments
                // differing by group and activity.
                var appointments = _disconnectedAppointmentRepository.GetAll(null)
                    .GroupBy(e => e.Name.ToLower())
                    .ToDictionary(
                        e => e.Key,
                        e => e.ToList());
                // All employee–appointment links are loaded once and filtered per worker in the
                // loop.
                var allEmployeeAppointments = _disconnectedEmployeeAppointmentRepository.GetAll().ToList();
                // Appointments to link per employee, keyed by appointment name so the same one is
                // not linked twice.
                var resultEmplyeeAppointments = new Dictionary<Guid, IDictionary<string, Appointment>>();
                #endregion

                // Change sets filled during the loop; none of them is written until after every
                // worker is processed.
                var createdEmployeeProfiles = new Collection<EmployeeProfile>();
                var employeeProfilesRemoveIdList = new List<EmployeeProfile>();
                var employeeAppointmentsRemoveList = new Collection<EmployeeAppointment>();
                var dirtyProfileResults = new Collection<ReducedProfileResult>();
                var dirtyEmployees = new Collection<Employee>();
                var createdEmployees = new Collection<Employee>();
                var createdProfileResults = new Collection<ReducedProfileResult>();
                // Dictionaries keyed by name or Id make sure a company, group or appointment
                // shared by many workers is queued for writing once.
                var createdAppointments = new Dictionary<string, Appointment>();
                var dirtyAppointments = new Dictionary<int, Appointment>();
                var newCompanies = new Dictionary<string, Company>();
                var existentCompanies = new Dictionary<string, Company>();
                var newGroups = new Dictionary<string, Group>();
                var existentGroups = new Dictionary<int, Group>();
                // The birthday requirement is read once for the whole request.
                var isBirthdayRequired = IsBirthdayRequired();

                // Workers rejected by validation raise FailedCount and add a message; the rest of
                // the request still proceeds.
                var response = new BulkShiftProfilesByNamesResponse
                {
                    FailedCount = 0,
                    ErrorMessages = new List<string>()
                };

                // With no workers the loop is skipped, and the write calls below still run with
                // empty arrays.
                if (request.Workers != null)
                foreach (var worker in request.Workers)
                {
                    #region Checking parameters and Worker edit
                    // A missing birthday, when required, skips the worker before any company,
                    // employee or profile is touched.
                    if (isBirthdayRequired && worker.Birthday == null)
                    {
                        response.FailedCount++;
                        response.ErrorMessages.Add(string.Format(I18N.Intergation.EmployeeBirthdayFieldIsRequired, worker.Surname + " " + worker.Name + " " + worker.ThirdName));
                        continue;
                    }

                    // May add a new company to companiesByName or reactivate an existing one, even
                    // if the employee loses it below.
                    var employeeCompany = CreateCompanyIfNotExist(companiesByName, worker.Company);
                    // When Number is not blank, it must not clash within the same company with
                    // another loaded employee not yet updated in this request, or with employees
                    // already created or updated in this request. A blank Number always passes.
                    // Example: workers A and B in one company both with "17": B fails, so B gets
                    // no company.
                    var employeeUniqueParamsIfNotEmpty = !string.IsNullOrWhiteSpace(worker.Number)
                       ? !disconnectedEmployeesById.Any(e => e.Value.Number == worker.Number
                                                             && e.Value.Company?.Id == employeeCompany?.Id
                                                             && e.Value.Id != worker.Id
                                                             && !dirtyEmployees.Any(d => d.Id == e.Value.Id))
                                                    && !createdEmployees.Any(e => e.Number == worker.Number && worker.Id != e.Id)
                                                    && !dirtyEmployees.Any(e => e.Number == worker.Number && worker.Id != e.Id)
                       : true;

                    Employee employee;
                    // A worker Id that is not loaded gives a new employee, added to the map so
                    // later lookups in this request find it.
                    if (!disconnectedEmployeesById.ContainsKey(worker.Id))
                    {
                        employee = new Employee
                        {
                            Id = worker.Id,
                            Name = worker.Name,
                            Surname = worker.Surname,
                            GivenName = worker.ThirdName,
                            Number = worker.Number,
                            Email = IsValidEmail(worker.Email) ? worker.Email : string.Empty,
                            Birthday = BirthdayIsValid(worker.Birthday) ? worker.Birthday : (DateTime?)null,
                            IsAbsent = worker.IsAbsent
                        };
                        disconnectedEmployeesById.Add(employee.Id, employee);
                        createdEmployees.Add(employee);
                    }
                    else
                    {
                        // An existing employee is overwritten with the worker's fields and set
                        // active again.
                        employee = disconnectedEmployeesById[worker.Id];
                        employee.Name = worker.Name;
                        employee.Surname = worker.Surname;
                        employee.GivenName = worker.ThirdName;
                        employee.Number = worker.Number;
                        employee.IsActive = true;
                        employee.Email = IsValidEmail(worker.Email) ? worker.Email : string.Empty;
                        employee.Birthday = BirthdayIsValid(worker.Birthday) ? worker.Birthday : (DateTime?)null;
                        employee.IsAbsent = worker.IsAbsent;
                        employee.Group = disconnectedEmployeesById[worker.Id].Group;
                        // Added to dirtyEmployees, which the Number check above consults for later
                        // workers.
                        dirtyEmployees.Add(employee);
                    }

                    // The company is queued for insert when its Id is 0 and for update otherwise,
                    // once per name.
                    if (employeeCompany != null)
                    {
                        if (employeeCompany.Id == 0 && !newCompanies.ContainsKey(employeeCompany.Name))
                            newCompanies.Add(employeeCompany.Name, employeeCompany);
                        else if (employeeCompany.Id != 0 && !existentCompanies.ContainsKey(employeeCompany.Name))
                            existentCompanies.Add(employeeCompany.Name, employeeCompany);
                    }

                    // On a Number clash the employee is left without a company.
                    if (employeeUniqueParamsIfNotEmpty)
                        employee.Company = employeeCompany;
                    else
                        employee.Company = null;

                    // The group changes only when the employee has none or is not in any group
                    // with the requested name. Example: an employee in group 5 "Night" asking for
                    // "night", with groups 5 and 9 under that name, stays in 5 and no group is
                    // queued. A blank group name clears the employee's group.
                    var employeeGroup = CreateGroupIfNotExist(disconnectedGroupsByName, defaultExamSettings, worker.Group);
                    if (employeeGroup != null)
                    {
                        if (employee.Group == null || disconnectedGroupsByName[employeeGroup.Name.ToLower()].All(x => x.Id != employee.Group.Id))
                        {
                            if (employeeGroup.Id == 0 && !newGroups.ContainsKey(employeeGroup.Name))
                                newGroups.Add(employeeGroup.Name, employeeGroup);
                            else if (employeeGroup.Id != 0 && !existentGroups.ContainsKey(employeeGroup.Id))
                                existentGroups.Add(employeeGroup.Id, employeeGroup);
                            employee.Group = employeeGroup;
                        }
                    }
                    else
                        employee.Group = employeeGroup;
                    #endregion

                    #region Working with profiles
                    // For each listed profile: unknown ids are skipped, a missing employee–profile
                    // link is created, and the scheduled result is created or shifted.
                    foreach (var profileId in worker.WorkerProfilesWithoutProfessionProfiles)
                    {
                        if (!disconnectedProfilesById.ContainsKey(profileId))
                        {
                            Log.WarnFormat(string.Format("Profile with ID=\"{0}\" does not exist", profileId));
                            continue;
                        }
                        // Returns null when the link already exists, including one created earlier
                        // in this request.
                        var employeeProfile = CreateEmployeeProfileIfNotExist(employeeProfilesByEmployeeId, profileId, employee);
                        if (employeeProfile != null) createdEmployeeProfiles.Add(employeeProfile);

                        // A result with Id 0 was just created and is queued for insert; otherwise
                        // it is an existing result queued for update.
                        var fluentProfileResult = CreateOrShiftFluentProfileResultIfNotExist(
                            fluentProfileResultsByEmployeeId, profileId, request.ShiftToDate, employee);
                        // Null only when the stored entry for this employee and profile is null.
                        if (fluentProfileResult == null) continue;
                        if (fluentProfileResult.Id == 0) createdProfileResults.Add(fluentProfileResult);
                        else dirtyProfileResults.Add(fluentProfileResult);
                    }

                    // Unscheduled profiles never get a new result; only an existing one is
                    // shifted.
                    foreach (var profileId in worker.WorkerUnscheduledProfilesWithoutProfessionProfiles)
                    {
                        if (!disconnectedProfilesById.ContainsKey(profileId))
                        {
                            Log.WarnFormat(string.Format("Profile with ID=\"{0}\" does not exist", profileId));
                            continue;
                        }

                        var unscheduledProfileResult = ShiftUnscheduledProfileResult(unscheduledProfileResultsByEmployeeId, profileId, request.ShiftToDate, employee);
                        if (unscheduledProfileResult == null) continue;
                        dirtyProfileResults.Add(unscheduledProfileResult);
                    }
                    #endregion

                    #region employee appointments
                    // Prefers an active appointment of that name in the employee's group, then an
                    // active groupless one, else a new one. An employee without a group passes 0,
                    // which skips the group match.
                    var appointment = CreateAppointmentIfNotExist(appointments, worker.PrimaryProfessionName, employee.Group?.Id ?? 0);
                    // A blank profession name gives a null appointment, so the appointment block
                    // is skipped.
                    var lowerAppointmentName = worker.PrimaryProfessionName?.ToLower() ?? string.Empty;

                    if (appointment != null)
                    {
                        // Marks for removal each of the employee's links whose appointment is not
                        // an active appointment with the requested name. Example: links to
                        // "Welder" (3) and "Driver" (8) with "driver" 8 active remove only the
                        // link to 3. The key lookup holds because CreateAppointmentIfNotExist adds
                        // under this key.
                        var empAppointmentsForRemove = allEmployeeAppointments
                            .Where(e => e.EmployeeId == employee.Id)
                            .Where(e => appointments[lowerAppointmentName].All(x => x.Id != e.AppointmentId || !x.IsActive));
                        // True when the employee already links to an active appointment of this
                        // name; then no new link is made.
                        var empActiveAppointments = allEmployeeAppointments
                            .Where(e => e.EmployeeId == employee.Id)
                            .Any(e => appointments[lowerAppointmentName].Any(x => x.Id == e.AppointmentId && x.IsActive));

                        // The deferred removal query runs here, against the links loaded at the
                        // start.
                        foreach (var empAppointment in empAppointmentsForRemove)
                            employeeAppointmentsRemoveList.Add(empAppointment);

                        if (!empActiveAppointments)
                        {
                            // A new appointment is queued once per name, and an existing one once
                            // per Id; the existing ones are reactivated at write time.
                            if (appointment.Id == 0 && !createdAppointments.ContainsKey(lowerAppointmentName))
                                createdAppointments.Add(lowerAppointmentName, appointment);
                            else if (appointment.Id != 0 && !dirtyAppointments.ContainsKey(appointment.Id))
                                dirtyAppointments.Add(appointment.Id, appointment);

                            // The per-employee name map keeps an appointment from being linked
                            // twice to the same employee.
                            if (!resultEmplyeeAppointments.ContainsKey(employee.Id))
                            {
                                resultEmplyeeAppointments.Add(employee.Id, new Dictionary<string, Appointment> { { appointment.Name, appointment } });
                            }
                            else if (!resultEmplyeeAppointments[employee.Id].ContainsKey(appointment.Name))
                            {
                                resultEmplyeeAppointments[employee.Id].Add(appointment.Name, appointment);
                            }
                        }
                    }
                    #endregion

                    #region recalculating workers profiles
                    // Removal runs only when the employee had links and both profile lists are
                    // present. Links in neither list are removed. Example: old {1, 2, 5}, listed
                    // {1}, profession {5} remove link 2.
                    if (employeeProfilesByEmployeeId.ContainsKey(employee.Id) && worker.WorkerProfilesWithoutProfessionProfiles != null && worker.WorkerProfessionProfiles != null)
                    {
                        var oldWorkerProfiles = employeeProfilesByEmployeeId[employee.Id];
                        var employeeProfilesForRemove = oldWorkerProfiles
                            .Except(worker.WorkerProfilesWithoutProfessionProfiles)
                            .Except(worker.WorkerProfessionProfiles)
                            .Select(p => new EmployeeProfile { ProfileId = p, EmployeeId = employee.Id });

                        employeeProfilesRemoveIdList.AddRange(employeeProfilesForRemove);
                    }
                    #endregion
                }

                // Companies and groups are written before employees, employees before their
                // profile links and results, and appointments before employee–appointment links.
                _disconnectedCompanyRepository.Insert(newCompanies.Values.ToArray());
                _disconnectedCompanyRepository.Update(existentCompanies.Values.ToArray());
                _disconnectedGroupRepository.Insert(newGroups.Values.ToArray());
                _disconnectedGroupRepository.Update(existentGroups.Values.ToArray());
                _disconnectedEmployeeRepository.Insert(createdEmployees.ToArray());
                _disconnectedEmployeeRepository.Update(dirtyEmployees.ToArray());
                _disconnectedEmployeeProfileRepository.Insert(createdEmployeeProfiles.ToArray());
                _disconnectedEmployeeProfileRepository.RemoveByEmployeeIdAndProfileId(employeeProfilesRemoveIdList.ToArray());
                _disconnectedReducedProfileResultsRepository.Insert(createdProfileResults.ToArray());
                _disconnectedReducedProfileResultsRepository.Update(dirtyProfileResults.ToArray());
                _disconnectedAppointmentRepository.Insert(createdAppointments.Select(e => e.Value).ToArray());
                // Every queued existing appointment is set active inside the projection just
                // before Update.
                _disconnectedAppointmentRepository.Update(dirtyAppointments.Select(e =>
                {
                    e.Value.IsActive = true;
                    return e.Value;
                }).ToArray());

                // Turns the per-employee maps into link rows, reading each appointment's Id after
                // the appointment inserts above have run.
                var resultEmployeeAppointmentsList = resultEmplyeeAppointments
                    .SelectMany(e => e.Value.Select(a => new EmployeeAppointment { EmployeeId = e.Key, AppointmentId = a.Value.Id }))
                    .ToList();

                // Old links are removed before the new ones are inserted.
                _disconnectedEmployeeAppointmentRepository.Remove(employeeAppointmentsRemoveList.ToArray());
                _disconnectedEmployeeAppointmentRepository.Insert(resultEmployeeAppointmentsList.ToArray());

                // One commit covers all writes; the response carries only the validation failures
                // counted in the loop.
                uow.Commit();

                return response;
            }
        }

        /// <summary>
        /// Метод, создающий компанию в БД, если она не существует.
        /// </summary>
        /// <param name="companiesByName">Словарь пар имя - сущность компании.</param>
        /// <param name="employeeCompany">Компания сотрудника.</param>
        /// <returns>Компания.</returns>
        private static Company CreateCompanyIfNotExist(IDictionary<string, Company> companiesByName, string employeeCompany)
        {
            // A blank company name gives null, so the employee ends up with no company.
            if (string.IsNullOrWhiteSpace(employeeCompany)) return null;

            var lowerEmployeeCompany = employeeCompany.ToLower();
            if (!companiesByName.ContainsKey(lowerEmployeeCompany))
            {
                // A new company is stored under the lowercase key with the worker's spelling and
                // Id 0. Example: "ACME Ltd" then "acme ltd" in one request resolve to the same
                // Company object.
                companiesByName.Add(lowerEmployeeCompany, new Company { Id = 0, Name = employeeCompany });
            }
            else
            {
                // A found company is reactivated, and is queued for update by the caller.
                companiesByName[lowerEmployeeCompany].IsActive = true;
            }

            return companiesByName[lowerEmployeeCompany];
        }

        #region Groups Methods
        /// <summary>
        /// Among same-named groups in the requested state, takes the lowest-Id group with no
        /// parent. Failing that, a child group is chosen only if exactly one exists. Example: two
        /// active child groups and no root give null.
        /// </summary>
        private static Group GetGroupByState(List<Group> groupWithNames, string lowerEmployeeGroup, IDictionary<string, List<Group>> groups, bool isActive)
        {
            Group group = null;
            if (groupWithNames != null) group = groupWithNames.Where(x => isActive ? x.IsActive : !x.IsActive).OrderBy(x => x.Id).FirstOrDefault(x => x.ParentGroup == null);

            if (group == null && groupWithNames != null)
            {
                var groupsWithParrents = groupWithNames.Where(x => isActive ? x.IsActive : !x.IsActive).OrderBy(x => x.Id).Where(x => x.ParentGroup != null);
                if (groupsWithParrents.Count() == 1)
                    group = groupsWithParrents.FirstOrDefault();
            }
            return group;
        }

        /// <summary>
        /// Метод, создающий группу в БД, если она не существует
        /// </summary>
        /// <param name="groups">Имеющиеся группы</param>
        /// <param name="defaultExamSettings">Настройки экзамена по умолчанию</param>
        /// <param name="employeeGroup">Название группы сотрудника</param>
        /// <returns>Группа.</returns>
        private static Group CreateGroupIfNotExist(
            IDictionary<string, List<Group>> groups,
            ExamSettings defaultExamSettings,
            string employeeGroup)
        {
            // A blank group name gives null. Otherwise an active match is sought first, then an
            // inactive one, and only then is a new group created.
            if (string.IsNullOrWhiteSpace(employeeGroup)) return null;

            var lowerEmployeeGroup = employeeGroup.ToLower();
            Group group = null;
            List<Group> groupWithNames = null;
            groups.TryGetValue(lowerEmployeeGroup, out groupWithNames);
            group = GetGroupByState(groupWithNames, lowerEmployeeGroup, groups, isActive: true);
            if (group == null && groupWithNames != null) group = GetGroupByState(groupWithNames, lowerEmployeeGroup, groups, isActive: false);

            if (group == null)
            {
                // A new group allows exam and preparation, uses the default exam settings, and
                // runs from today for ten years with DurationOfExam 1.
                group = new Group
                {
                    Id = 0,
                    Name = employeeGroup,
                    IsActive = true,
                    AllowExam = true,
                    AllowExamPreparation = true,
                    Description = I18N.Intergation.IntegrationGroupDescription,
                    DurationOfExam = 1,
                    ExamBeginDate = DateTime.Today,
                    ExamEndDate = DateTime.Today.AddYears(10),
                    ExamSettings = defaultExamSettings,
                    IsEmployeeVerificationRequired = false,
                };
                // The new group joins the name's list so later workers with the same name reuse it
                // instead of creating another.
                if (groupWithNames != null) groupWithNames.Add(group);
                else groups.Add(lowerEmployeeGroup, new List<Group> { group });
            }
            else
            {
                // A found group is reactivated and its description reset to the integration text.
                group.IsActive = true;
                group.Description = I18N.Intergation.IntegrationGroupDescription;
            }
            return group;
        }
        #endregion

        /// <summary>
        /// Метод, создающий EmployeeProfile в БД, если она не существует.
        /// </summary>
        /// <param name="employeeProfiles">Пары сотрудник - профиль, существующие в БД.</param>
        /// <param name="profileId">Идентификатор профиля, который нужно привязать к сотруднику.</param>
        /// <param name="employee">Сотрудник.</param>
        /// <returns>Новый объект или null, если привязка уже существует.</returns>
        private static EmployeeProfile CreateEmployeeProfileIfNotExist(
            IDictionary<Guid, ICollection<int>> employeeProfiles, int profileId, Employee employee)
        {
            // Returns null when the link is already recorded for this employee and profile.
            if (employeeProfiles.ContainsKey(employee.Id) && employeeProfiles[employee.Id].Contains(profileId))
                return null;

            var employeeProfile = new EmployeeProfile { EmployeeId = employee.Id, ProfileId = profileId };

            // Records the new link in the shared map, so a repeated profile id for this employee
            // yields null next time.
            if (!employeeProfiles.ContainsKey(employee.Id))
                employeeProfiles.Add(employeeProfile.EmployeeId, new Collection<int> { employeeProfile.ProfileId });
            else
                employeeProfiles[employee.Id].Add(employeeProfile.ProfileId);

            return employeeProfile;
        }

        /// <summary>
        /// Creates a new result with Id 0 and NextDate set to shiftToDate when none is indexed for
        /// this employee and profile, adding it to the map. Otherwise it moves the existing one's
        /// NextDate only when shiftToDate has a value. Example: a null shiftToDate leaves an
        /// existing date untouched but gives a new result a null NextDate.
        /// </summary>
        private static ReducedProfileResult CreateOrShiftFluentProfileResultIfNotExist(
            IDictionary<Guid, IDictionary<int, ReducedProfileResult>> profileResults, int profileId, DateTime? shiftToDate,
            Employee employee)
        {
            if (!profileResults.ContainsKey(employee.Id) || !profileResults[employee.Id].ContainsKey(profileId))
            {
                var profileResult = new ReducedProfileResult
                {
                    Id = 0,
                    Timestamp = DateTime.Now,
                    NextDate = shiftToDate,
                    ConcreteEmployeeId = employee.Id,
                    ConcreteProfileId = profileId,
                };
                if (!profileResults.ContainsKey(employee.Id))
                {
                    profileResults.Add(profileResult.ConcreteEmployeeId,
                        new Dictionary<int, ReducedProfileResult> { { profileResult.ConcreteProfileId, profileResult } });
                }
                else
                {
                    profileResults[employee.Id].Add(profileResult.ConcreteProfileId, profileResult);
                }
                return profileResult;
            }

            var actualFluentProfileResult = profileResults[employee.Id][profileId];
            if (actualFluentProfileResult == null) return null;

            if (shiftToDate.HasValue) actualFluentProfileResult.NextDate = shiftToDate;

            return actualFluentProfileResult;
        }

        /// <summary>
        /// Returns null when the employee or profile has no unscheduled result; otherwise it moves
        /// NextDate only when shiftToDate has a value.
        /// </summary>
        private static ReducedProfileResult ShiftUnscheduledProfileResult(IDictionary<Guid, IDictionary<int, ReducedProfileResult>> profileResults, int profileId, DateTime? shiftToDate,
            Employee employee)
        {
            IDictionary<int, ReducedProfileResult> employeeProfileResults;
            ReducedProfileResult actualFluentProfileResult;
            if (!profileResults.TryGetValue(employee.Id, out employeeProfileResults)
                || !employeeProfileResults.TryGetValue(profileId, out actualFluentProfileResult)
                || actualFluentProfileResult == null) return null;

            if (shiftToDate.HasValue) actualFluentProfileResult.NextDate = shiftToDate;

            return actualFluentProfileResult;
        }

        /// <summary>
        /// Метод, создающий должность Appointment в БД, если она не существует.
        /// </summary>
        /// <param name="appointments">Пары Name - сущность Appointment.</param>
        /// <param name="appointmentName">Название должности</param>
        /// <param name="groupId">Идентификатор группы, куда входит должность</param>
        /// <returns>Возвращает Appointment</returns>
        private static Appointment CreateAppointmentIfNotExist(
            IDictionary<string, List<Appointment>> appointments, string appointmentName, int groupId)
        {
            // A blank name gives null, and the caller then skips appointment handling.
            if (string.IsNullOrWhiteSpace(appointmentName)) return null;

            var lowerAppointmentName = appointmentName.ToLower();
            Appointment appointment = null;
            List<Appointment> appointmentsWithName = null;
            if (appointments.TryGetValue(lowerAppointmentName, out appointmentsWithName))
            {
                // A groupId of 0 or less skips the group match, leaving only the groupless lookup.
                if (groupId > 0)
                    appointment = appointments[lowerAppointmentName]
                                                .Where(x => x.IsActive)
                                                .FirstOrDefault(x => x.Group != null && x.Group.Id == groupId);
                if (appointment == null)
                    appointment = appointments[lowerAppointmentName]
                                                .Where(x => x.IsActive)
                                                .FirstOrDefault(x => x.Group == null);
            }

            if (appointment == null)
            {
                // When no active match exists, a new active, non-private, groupless appointment
                // with Id 0 is made.
                appointment = new Appointment { Id = 0, Name = appointmentName, IsActive = true, IsPrivate = false, Group = null };
            }

            // The returned appointment is appended to the name's list, or a new key is created, so
            // the caller's lookup by the lowercase name finds the key.
            if (appointmentsWithName != null) appointmentsWithName.Add(appointment);
            else appointments.Add(lowerAppointmentName, new List<Appointment> { appointment });

            return appointment;
        }

        private bool IsValidEmail(string email)
        {
            // Blank counts as valid; the callers then store an empty string.
            return string.IsNullOrWhiteSpace(email) || EmailService.IsValidEmail(email);
        }

        private bool IsBirthdayRequired()
        {
            // Builds a connection over the current session manager and asks the default provider
            // whether birthdays are required.
            var nativeDbConnection = new JALNOTIX.Core.Data.NHibernate.NativeDbConnectionBasedOnSessionManager();
            var birthdayProvider = new DefaultBirthdayRequirementProvider(nativeDbConnection);
            return birthdayProvider.IsBirthdayRequired();
        }

        private bool BirthdayIsValid(object value)
        {
            // A null birthday is valid. Any other value is cast to DateTime.
            if (value == null)
                return true;
            var birthday = (DateTime)value;

            // MinValue, MaxValue and future dates are rejected, and so are dates before the
            // product's minimum birthday. Example: tomorrow returns false, so the employee's
            // birthday is stored as null.
            if (birthday == DateTime.MaxValue || birthday == DateTime.MinValue || birthday > DateTime.Now)
                return false;

            return CalvanexProductInfo.MinBirthdayDate <= birthday && DateTime.Now >= birthday;
        }
    }
}
