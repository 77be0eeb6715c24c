/*
 * Imports employees from an LDAP directory into the employee store and reports the outcome. It
 * works either by refreshing already known employees by id or by matching logins read from a text
 * file against every user under a scheme. Both paths look employees up through the LDAP searcher
 * and save them through the bulk repository's SaveFromAD, which returns an EmployeesSaveResult.
 * The service then appends a not-LDAP failure for every requested employee or login the directory
 * did not return. UpdateEmployeesFromLdap yields one result per scheme, and ComposeUpdateMessage
 * folds such a list into a single JSON string.
 */
namespace Calvanex.Ldap.Services
{
    using log4net;
    using Calvanex.Domain.LearningCenter.Repositories;
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Ldap;
    using Calvanex.Domain.LearningCenter.DataServices;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Domain.LearningCenter.Services;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Properties;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using CalvanexEmployee = Calvanex.I18N.Calvanex.Employee;
    using DomainEmployee = Calvanex.I18N.Domain.Employee;
    using ServiceStack.Text;

    /// <summary>
    /// Сервис по добавлению сотрудников LDAP 
    /// </summary>
    public class LdapEmployeeService : ILdapEmployeeService
    {
        /// <summary>
        /// Репозиторий LDAP-схем авторизации
        /// </summary>
        private readonly ILdapAuthSchemeRepository _authSchemesRepository;

        /// <summary>
        /// Репозиторий массового сохранения сотрудников
        /// </summary>
        private readonly IEmployeeBulkRepository _employeeBulkRepository;

        /// <summary>
        /// Поисковик сотрудников в LDAP по установленным параметрам
        /// </summary>
        private readonly ILdapUsersVirtualSearcher<Employee> _ldapUsersVirtualSearcher;

        /// <summary>
        /// Read-only source of slim employee records; UpdateEmployeesFromLdap uses it to learn each
        /// employee's login, group and scheme id before asking the directory.
        /// </summary>
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<SlimEmployee, SlimEmployeeFilter> _disconnectedSlimEmployeeRepository;

        /// <summary>
        /// Used only by SaveFromLdapByLoginsFromCsv, and only after at least one employee was saved
        /// and study flows were passed in.
        /// </summary>
        private readonly IStudyFlowService _studyFlowService;

        /// <summary>
        /// Конструктор для IOC
        /// </summary>
        /// <param name="authSchemesRepository">

        /// Репозиторий LDAP-схем авторизации
        /// </param>
        /// <param name="employeeBulkRepository">
        /// Репозиторий массового сохранения сотрудников
        /// </param>
        /// <param name="ldapUsersVirtualSearcher">
        /// Поисковик сотрудников в LDAP по установленным параметрам
        /// </param>
        /// <param name="disconnectedSlimEmployeeRepository">
        /// Репозиторий сотрудников т.е сущностей SlimEmployee.
        /// </param>
        public LdapEmployeeService(
            ILdapAuthSchemeRepository authSchemesRepository,
            IEmployeeBulkRepository employeeBulkRepository,
            ILdapUsersVirtualSearcher<Employee> ldapUsersVirtualSearcher,
            IReadOnlyDisconnectedEntityRepositoryWithParams<SlimEmployee, SlimEmployeeFilter> disconnectedSlimEmployeeRepository,
            IStudyFlowService studyFlowService)
        {
            // The first four dependencies are required and fail fast with ArgumentNullException;
            // studyFlowService is stored as given.
            if (authSchemesRepository == null)
                throw new ArgumentNullException("authSchemesRepository");
            if (employeeBulkRepository == null)
                throw new ArgumentNullException("employeeBulkRepository");
            if (ldapUsersVirtualSearcher == null)
                throw new ArgumentNullException("ldapUsersVirtualSearcher");
            if (disconnectedSlimEmployeeRepository == null)
                throw new ArgumentNullException("disconnectedSlimEmployeeRepository");

            this._authSchemesRepository = authSchemesRepository;
            this._employeeBulkRepository = employeeBulkRepository;
            this._ldapUsersVirtualSearcher = ldapUsersVirtualSearcher;
            this._disconnectedSlimEmployeeRepository = disconnectedSlimEmployeeRepository;
            _studyFlowService = studyFlowService;
        }

        /// <summary>
        /// Публичный метод сервиса по добавлению сотрудника LDAP
        /// </summary>
        /// <param name="employees">Коллекция сотрудников</param>
        /// <param name="ldapScheme">LDAP-схема</param>
        /// <returns>Результат сохранения сотрудника</returns>
        public EmployeesSaveResult AddEmployeeFromLdap(ICollection<Employee> employees, LdapAuthScheme ldapScheme)
        {
            // Mutates the caller's objects so each saved record carries the scheme it came from;
            // with an empty collection ldapScheme.Id is never read.
            foreach (var employee in employees)
                employee.LdapSchemeId = ldapScheme.Id;

            // Counting successes and failures is left entirely to the bulk repository's result.
            return _employeeBulkRepository.SaveFromAD(employees, ldapScheme);
        }

        /// <summary>
        /// Метод сервиса по обновлению данных сотрудника из LDAP
        /// </summary>
        /// <param name="ids">Id сотрудника</param>
        /// <param name="groupId">Id группы</param>
        /// <returns>Результат обновления сотрудника</returns>
        public ICollection<EmployeesSaveResult> UpdateEmployeesFromLdap(IEnumerable<Guid> ids, int? groupId)
        {
            // Reused across scheme groups and cleared at the end of each iteration, so each save
            // receives only the current scheme's employees.
            var toSave = new Collection<Employee>();
            var results = new List<EmployeesSaveResult>();
            // The ids are materialised once with ToList; groupId, when given, further narrows the
            // stored employees that are loaded.
            var slimEmployees = _disconnectedSlimEmployeeRepository
                .GetAll(new SlimEmployeeFilter {EmployeeIds = ids.ToList(), GroupId = groupId });

            //оптимизация, чтобы не тянуть группы из базы для каждого сотрудника
            var groups = slimEmployees.Select(e => e.GroupId).Distinct()
                .Select(e => new Group { Id = e }).ToDictionary(e => e.Id);

            // Maps each employee id to a Group stub that holds only an Id, shared by everyone in
            // that group; for example, employees A and B in group 5 and C in group 7 produce two
            // Group objects, with A and B pointing at the same one. ToDictionary throws if an id
            // repeats.
            var groupMap = slimEmployees.ToDictionary(e => e.Id, e => groups[e.GroupId]);

            // All schemes are loaded once up front, not once per group of employees.
            var ldapSchemes = _authSchemesRepository.GetAll().ToList();

            // Employees without a scheme id fall under key 0 through GetValueOrDefault, and key 0
            // is treated below as having no scheme.
            foreach (var slimSchemeEmployees in slimEmployees.GroupBy(k => k.LdapSchemeId.GetValueOrDefault()))
            {
                var schemeId = slimSchemeEmployees.Key;

                var selectedSlimEmployees = slimSchemeEmployees.ToList();

                // SingleOrDefault throws if two loaded schemes share an id.
                var scheme = schemeId > 0
                    ? ldapSchemes.SingleOrDefault(s => s.Id == schemeId)
                    : null;

                // Employees with no scheme, or whose scheme id matches none of the loaded schemes,
                // are never searched. Each counts as a not-LDAP failure in a result of its own for
                // the group; three such employees give FailedCount 3, FailedNotLdap.Count 3 and
                // three messages.
                if (schemeId == 0 || scheme == null)
                {
                    var result = new EmployeesSaveResult();

                    foreach (var employee in selectedSlimEmployees)
                    {
                        result.FailedCount++;
                        result.SaveResultMessages.FailedNotLdap.Count++;
                        result.SaveResultMessages.FailedNotLdap.Messages
                            .Add(new SaveMessage { Message = string.Format(CalvanexEmployee.LdapEmployeeWithSchemeNotExists, employee.Login) });
                    }
                    results.Add(result);
                    continue;
                }

                // Searches the directory for just these ids, in batches sized by the
                // LdapUsersVirtualSearchBatch setting; the returned Employee objects carry
                // directory data, not the stored records.
                ICollection<Employee> ldapEmployees = _ldapUsersVirtualSearcher.Search(scheme, selectedSlimEmployees.Select(e => e.Id).ToList(), Settings.Default.LdapUsersVirtualSearchBatch).Users;

                foreach (var employee in ldapEmployees)
                {
                    // Assigns the group from the stored record; the indexer throws
                    // KeyNotFoundException if the searcher returns an id that was not requested.
                    employee.Group = groupMap[employee.Id];
                    toSave.Add(employee);
                }

                // Goes through AddEmployeeFromLdap, so the scheme id is stamped on each employee
                // before saving.
                var saveResult = AddEmployeeFromLdap(toSave, scheme);

                // Only when the directory returned fewer employees than requested; for example, 10
                // requested and 8 returned appends 2 not-LDAP failures to this scheme's save
                // result.
                if (ldapEmployees.Count < selectedSlimEmployees.Count)
                {
                    var existingEmployeeIds = ldapEmployees.Select(e => e.Id).ToList();
                    foreach (var selectedEmployee in selectedSlimEmployees)
                    {
                        if (!existingEmployeeIds.Contains(selectedEmployee.Id))
                        {
                            saveResult.FailedCount++;
                            saveResult.SaveResultMessages.FailedNotLdap.Count++;
                            saveResult.SaveResultMessages.FailedNotLdap.Messages
                                .Add(new SaveMessage { Message = string.Format(CalvanexEmployee.LdapEmployeeWithSchemeNotExists, selectedEmployee.Login) });
                        }
                    }
                }


                results.Add(saveResult);
                // Cleared only after the save, so the next scheme starts with an empty batch.
                toSave.Clear();
            }

            // One result per distinct scheme key, in the order the keys first appear; an empty id
            // list gives an empty list.
            return results;
        }

        /// <summary>
        /// Imports the employees whose logins are listed in a file: reads the logins, fetches all
        /// directory users of the scheme, keeps the matches, saves them into the given group,
        /// optionally adds them to study flows, and reports each unmatched login with its position
        /// in the file.
        /// </summary>
        public EmployeesSaveResult SaveFromLdapByLoginsFromCsv(
            Stream source,
            LdapAuthScheme scheme,
            Group group,
            ICollection<StudyFlow> studyFlows,
            bool doNotAddAppointmentsToGroup)
        {
            // Code page 1251 is a Windows Cyrillic encoding; the file is decoded with it
            // regardless of its actual encoding.
            var loginsFromFile = GetEmployeesLoginsFromCsv(source, Encoding.GetEncoding(1251));
            // Keyed by employee id as a string, with the login's position from the file, and
            // handed to AddInfoAboutFilePosition after saving.
            var employeesInFilePositionMap = new Dictionary<string, int>();

            // Выбираем тех, кто есть в АД и в файле
            var ldapEmployees = _ldapUsersVirtualSearcher
                .Search(scheme, true, Settings.Default.AllLdapUsersVirtualSearchBatch).Users
                .Where(e =>
                    {
                        int lineNumber;
                        // The filter has side effects: each matched login is removed from
                        // loginsFromFile, and the following ToList forces all of this to run
                        // before the failure loop. Lookups ignore case, so a file login alice
                        // matches directory user Alice; once removed, a second directory user with
                        // the same login is no longer matched.
                        var exists = loginsFromFile.TryGetValue(e.Login, out lineNumber);
                        if (exists)
                        {
                            employeesInFilePositionMap[e.Id.ToString()] = lineNumber;
                            loginsFromFile.Remove(e.Login);
                        }

                        return exists;
                    })
                .ToList();

            // Every matched employee gets the scheme id and the single target group before the
            // save.
            foreach (var e in ldapEmployees)
            {
                e.LdapSchemeId = scheme.Id;
                e.Group = group;
            }

            // doNotAddAppointmentsToGroup is passed straight through to the bulk repository.
            var result = _employeeBulkRepository.SaveFromAD(ldapEmployees, scheme, doNotAddAppointmentsToGroup);

            // The && short-circuits, so studyFlows is not touched when nothing was saved.
            if (result.SuccessfullyCount > 0 && studyFlows.Any())
            {
                var studyFlowIds = studyFlows.Select(s => s.Id);
                _studyFlowService.AddEmployeesToStudyFlow(studyFlowIds, result);
            }

            // Position info is attached only for employees that were matched in the directory.
            result.AddInfoAboutFilePosition(employeesInFilePositionMap);
            // Whatever remains in loginsFromFile was not found in the directory; each entry
            // becomes a failure whose message combines the not-found text with the login's
            // position.
            foreach (var value in loginsFromFile)
            {
                result.FailedEmployeesLogins.Add(value.Key);
                result.FailedCount++;
                result.SaveResultMessages.FailedNotLdap.Count++;
                result.SaveResultMessages.FailedNotLdap.Messages.Add(new SaveMessage
                {
                    Message = string.Format(CalvanexEmployee.LdapEmployeeWithSchemeNotExists, value.Key) + ", " +
                    string.Format(DomainEmployee.BulkLoadErrorInLineMessage, value.Value)
                });
            }

            return result;
        }

        /// <summary>
        /// Sums the success and failure counts across all results and merges every failure
        /// category's messages and counts into one result. A category is merged only when its Count
        /// is above zero, so messages in a category whose count is zero are dropped. An empty list
        /// yields zero counts. The total is serialised to JSON with ServiceStack's JsonSerializer.
        /// </summary>
        public string ComposeUpdateMessage(ICollection<EmployeesSaveResult> results)
        {
            var totalResult = new EmployeesSaveResult();
            totalResult.SuccessfullyCount = results.Sum(r => r.SuccessfullyCount);
            totalResult.FailedCount = results.Sum(r => r.FailedCount);

            foreach (var employeesSaveResult in results)
            {
                if (employeesSaveResult.SaveResultMessages.FailSameLogin.Count > 0)
                {
                    totalResult.SaveResultMessages.FailSameLogin.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailSameLogin.Messages);
                    totalResult.SaveResultMessages.FailSameLogin.Count += employeesSaveResult.SaveResultMessages.FailSameLogin.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailSameNumberAndCompany.Count > 0)
                {
                    totalResult.SaveResultMessages.FailSameNumberAndCompany.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailSameNumberAndCompany.Messages);
                    totalResult.SaveResultMessages.FailSameNumberAndCompany.Count += employeesSaveResult.SaveResultMessages.FailSameNumberAndCompany.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedSnilsRequired.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedSnilsRequired.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedSnilsRequired.Messages);
                    totalResult.SaveResultMessages.FailedSnilsRequired.Count += employeesSaveResult.SaveResultMessages.FailedSnilsRequired.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedBadFormatSnils.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedBadFormatSnils.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedBadFormatSnils.Messages);
                    totalResult.SaveResultMessages.FailedBadFormatSnils.Count += employeesSaveResult.SaveResultMessages.FailedBadFormatSnils.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedSameSnils.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedSameSnils.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedSameSnils.Messages);
                    totalResult.SaveResultMessages.FailedSameSnils.Count += employeesSaveResult.SaveResultMessages.FailedSameSnils.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedBirthdayRequired.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedBirthdayRequired.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedBirthdayRequired.Messages);
                    totalResult.SaveResultMessages.FailedBirthdayRequired.Count += employeesSaveResult.SaveResultMessages.FailedBirthdayRequired.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedBadFormatBirthday.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedBadFormatBirthday.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedBadFormatBirthday.Messages);
                    totalResult.SaveResultMessages.FailedBadFormatBirthday.Count += employeesSaveResult.SaveResultMessages.FailedBadFormatBirthday.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedAppointmentRequired.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedAppointmentRequired.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedAppointmentRequired.Messages);
                    totalResult.SaveResultMessages.FailedAppointmentRequired.Count += employeesSaveResult.SaveResultMessages.FailedAppointmentRequired.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedChackAllowedCompanies.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedChackAllowedCompanies.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedChackAllowedCompanies.Messages);
                    totalResult.SaveResultMessages.FailedChackAllowedCompanies.Count += employeesSaveResult.SaveResultMessages.FailedChackAllowedCompanies.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedCompanyRequired.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedCompanyRequired.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedCompanyRequired.Messages);
                    totalResult.SaveResultMessages.FailedCompanyRequired.Count += employeesSaveResult.SaveResultMessages.FailedCompanyRequired.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedInvalidEmail.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedInvalidEmail.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedInvalidEmail.Messages);
                    totalResult.SaveResultMessages.FailedInvalidEmail.Count += employeesSaveResult.SaveResultMessages.FailedInvalidEmail.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Messages);
                    totalResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count += employeesSaveResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Messages);
                    totalResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Count += employeesSaveResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Count;
                }

                if (employeesSaveResult.SaveResultMessages.FailedNotLdap.Count > 0)
                {
                    totalResult.SaveResultMessages.FailedNotLdap.Messages.AddRange(employeesSaveResult.SaveResultMessages.FailedNotLdap.Messages);
                    totalResult.SaveResultMessages.FailedNotLdap.Count += employeesSaveResult.SaveResultMessages.FailedNotLdap.Count;
                }
            }

            // The anonymous object limits the JSON to these three members.
            var resultObject = new { SuccessfullyCount = totalResult.SuccessfullyCount, FailedCount = totalResult.FailedCount, SaveResultMessages = totalResult.SaveResultMessages };
            return JsonSerializer.SerializeToString(resultObject);
        }

        /// <summary>
        /// Treats each non-blank line as one whole login, without splitting on commas. Keys ignore
        /// case, and the stored number is the login's position among distinct logins, not its
        /// physical line. For example, the lines alice, an empty line, bob, ALICE and carol give
        /// alice 1, bob 2 and carol 3.
        /// </summary>
        private static IDictionary<string, int> GetEmployeesLoginsFromCsv(Stream source, Encoding encoding)
        {
            var result = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

            // Disposing the StreamReader also closes the caller's stream.
            using (var streamReader = new StreamReader(source, encoding))
            {
                var lineNumber = 1;

                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        // Repeats, ignoring case, are skipped before the control-character check
                        // and do not advance the counter.
                        if (!result.ContainsKey(line))
                        {
                            // Any character below space, including a tab, aborts the whole read
                            // with an exception, so no partial result is returned.
                            if (line.Any(x => x < ' '))
                                throw new Exception(DomainEmployee.IncorrectFileFormatSelected);

                            result.Add(line, lineNumber);
                            lineNumber++;
                        }
                    }
                }
            }

            return result;
        }
    }
}
