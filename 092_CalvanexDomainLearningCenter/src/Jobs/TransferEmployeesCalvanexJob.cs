/*
 * Moves selected active employees from the current node to a target node, together with their
 * global profile links, their final Promo exam results and copies of the protocol files behind
 * those results, and then deletes them from the current node. Execute opens a context on the
 * target node and builds every disconnected repository on one native connection from that
 * context's session. It then checks that the target group exists, maps each global profile on this
 * node to the target profile with the same name, and accepts an employee only if all of that
 * employee's mapped profiles have a match. Accepted employees, new profile links and de-duplicated
 * results are written in one target unit of work. GetNodeProviders supplies the cached-entity
 * factories that results are attached to. Only after that commit are the transferred employees
 * deleted locally, in an outer local unit of work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Security;
using Calvanex.Core;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Profiles;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Jobs;
using JALNOTIX.Core.Security;

namespace Calvanex.Domain.LearningCenter.Jobs
{
    /// <summary>
    /// Job that runs one transfer per Execute call and returns both the bulk save result and the
    /// ids that were deleted from this node.
    /// </summary>
    public class TransferEmployeesCalvanexJob : ICalvanexJob<TransferEmployeesCalvanexJobResult>
    {
        /// <summary>
        /// Id of the node that receives the employees; Execute resolves its name and distribution
        /// label from it.
        /// </summary>
        private readonly Guid _targetNodeId;
        private readonly ModuleDatabaseProvider _moduleDatabaseProvider;
        /// <summary>
        /// Id of the group on the target node that every transferred employee is assigned to; the
        /// job fails before any write if it is not found there.
        /// </summary>
        private readonly int _groupId;
        /// <summary>
        /// Employee ids chosen for transfer; it filters both the employees read locally and the
        /// exam results that travel with them.
        /// </summary>
        private readonly ICollection<Guid> _employeeIds;
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly INodesRepository _nodesRepository;
        private readonly ILocalNodeContextFactory _localNodeContextFactory;
        private readonly JALNOTIX.Core.Data.IRepository<Employee, Guid> _employeeRepository;
        private readonly JALNOTIX.Core.Data.IRepository<Profile, int> _profileRepository;
        /// <summary>
        /// Read side for the exam results being moved; results are written through a separate
        /// repository that Execute builds on the target connection.
        /// </summary>
        private readonly IDisconnectedProfileResultsRepository _disconnectedProfileResultsRepository;

        /// <summary>
        /// Only stores its dependencies; no database or file work happens until Execute is called.
        /// </summary>
        public TransferEmployeesCalvanexJob(Guid targetNodeId, int groupId, ICollection<Guid> employeeIds,
                                         IUnitOfWorkFactory uowFactory, INodesRepository nodesRepository,
                                         ILocalNodeContextFactory localNodeContextFactory,
                                         JALNOTIX.Core.Data.IRepository<Employee, Guid> employeeRepository,
                                         JALNOTIX.Core.Data.IRepository<Profile, int> profileRepository,
                                         IDisconnectedProfileResultsRepository disconnectedProfileResultsRepository, ModuleDatabaseProvider moduleDatabaseProvider)
        {
            _moduleDatabaseProvider = moduleDatabaseProvider;
            _targetNodeId = targetNodeId;
            _groupId = groupId;
            _employeeIds = employeeIds;
            _uowFactory = uowFactory;
            _nodesRepository = nodesRepository;
            _localNodeContextFactory = localNodeContextFactory;
            _employeeRepository = employeeRepository;
            _profileRepository = profileRepository;
            _disconnectedProfileResultsRepository = disconnectedProfileResultsRepository;
        }

        /// <summary>
        /// Runs the whole transfer: it validates the group, builds the per-employee buffers in
        /// memory, writes them to the target in one unit of work, and then deletes the accepted
        /// employees locally. It returns the bulk save result extended with this job's own
        /// failures.
        /// </summary>
        public TransferEmployeesCalvanexJobResult Execute()
        {
            // Collects the logins of employees rejected because of unmatched global profiles; they
            // are merged into the bulk result later and also keep those employees from being
            // deleted.
            var failedEmployeesLogins = new List<string>();
            //достаем ноду, на которую хотим массово перенести сотрудников
            string nodeName = _nodesRepository.GetById(_targetNodeId).Name;
            // The label is needed only to build the OrmLite course repository in GetNodeProviders.
            string nodeDistributionLabel = _nodesRepository.GetById(_targetNodeId).DistributionLabel;

            // The context is looked up by node name rather than id, and its session manager must
            // be released, which the finally block does on every exit path.
            var localNodeContext = _localNodeContextFactory.Create(nodeName);
            // Every disconnected repository below shares this connection, so all of their reads
            // and writes go to the target node's database through one session.
            var nativeDbConnection = new NativeDbConnectionBasedOnExternalSessionManager(localNodeContext.SessionManager);

            //декларируем репозитории для отдельной куки БД
            var companyRepository = new DisconnectedCompanyRepository(nativeDbConnection);
            var placementRepository = new DisconnectedPlacementRepository(nativeDbConnection);
            var uploadedEmployeeRepository = new DisconnectedEmployeeRepository(nativeDbConnection);
            var appointmentRepository = new DisconnectedAppointmentRepository(nativeDbConnection);
            var employeeAppointmentByIdsRepository = new DisconnectedEmployeeAppointmentRepository(nativeDbConnection);

            // The try starts before the group check, so the session is also released when that
            // check throws.
            try
            {
                // Writes the transferred exam results on the target node and is read first to skip
                // results that already exist there.
                var disconnectedEmployeeProfileResultsRepository = new DisconnectedProfileResultsRepository(nativeDbConnection);
                // Lists the target node's profiles; only the global ones are used, keyed by name,
                // to match profiles from this node.
                var disconnectedProfileRepository = new DisconnectedProfileRepository(nativeDbConnection);
                // Reads the target's existing employee-profile links and inserts the new ones,
                // after the bulk transfer has created the employees.
                var disconnectedEmployeeProfileRepository = new DisconnectedEmployeeProfileRepository(nativeDbConnection);
                // Passed to CachedEmployeeFactory in GetNodeProviders. The bulk repository built
                // next also writes only through target-side repositories on the same connection.
                var disconnectedAppointmentGroupRepository = new DisconnectedAppointmentGroupRepository(nativeDbConnection);

                //инициализируем массовую загрузку сотрудников и передаем туда репозитории для отдельной куки БД
                var employeeBulkRepository = new EmployeeBulkRepository(uploadedEmployeeRepository,
                                                                        employeeAppointmentByIdsRepository,
                                                                        companyRepository,
                                                                        appointmentRepository,
                                                                        placementRepository,
                                                                        new RemovableProfilesAndStudyFlowDisconnectedEmployeeRepository(nativeDbConnection),
                                                                        new DefaultSnilsValidator(),
                                                                        new DisconnectedEmployeeProfileRepository(nativeDbConnection),
                                                                        new DisconnectedEmployeeSubCompanyRepository(nativeDbConnection),
                                                                        new DefaultEmployeeSecurityValidator(),
                                                                        new DefaultEmployeesBulkUploadParamsFromDbFactory(companyRepository,
                                                                                                                          placementRepository,
                                                                                                                          uploadedEmployeeRepository,
                                                                                                                          appointmentRepository,
                                                                                                                          employeeAppointmentByIdsRepository,
                                                                                                                          new DisconnectedProfileRepositoryForEmployeeBulkRepository(nativeDbConnection),
                                                                                                                          new DefaultSnilsRequirementProvider(nativeDbConnection),
                                                                                                                          new DefaultBirthdayRequirementProvider(nativeDbConnection),
                                                                                                                          new DefaultAppointmentRequirementProvider(nativeDbConnection),
                                                                                                                          new DefaultCompanyRequirementProvider(nativeDbConnection),
                                                                                                                          new UserFieldsSettingsProvider(nativeDbConnection),
                                                                                                                          null));

                //группа, в которую переносятся сотрудники, должна существовать на целевой ноде
                var group = localNodeContext.RepositoryFactory.CreateFor<Group, int>().FirstOrDefault(g => g.Id == _groupId);
                // This throw happens before either unit of work is opened, so neither node has
                // been changed when a missing group aborts the job.
                if (group == null)
                    throw new Exception(string.Format(I18N.Domain.Group.GroupNotExist, _groupId));

                //подготавливаем в отдельной базе своих сотрудников, группу, книжки и результаты сдачи книжек для них
                using (var localUOW = _uowFactory.Create())
                {
                    //связанные тренировочные книжки достаем из отдельной куки БД
                    var globalProfilesFromTargetNode =
                        disconnectedProfileRepository.GetAll()
                                                     .Where(p => p.IsGlobal)
                                                     .ToDictionary(p => p.Name, p => p.Id);

                    // Global profiles on this node, Id to Name. ToDictionary throws on a repeated
                    // key, so global profile names on the target must be unique. The map built
                    // next turns each local global id into the target id with the same name, or
                    // null. For example, local 7 named "A" and target "A" with id 12 give 7→12,
                    // and a local name absent on the target maps to null.
                    var globalProfiles = _profileRepository.GetAll().Where(p => p.IsGlobal).ToDictionary(p => p.Id, p => p.Name);

                    //соответствие Id глобальных правил в этой НЕ целевой ноде и в целевой
                    var globalProfilesMap = globalProfiles.ToDictionary(p => p.Key, p => globalProfilesFromTargetNode.ContainsKey(p.Value) ? (int?)globalProfilesFromTargetNode[p.Value] : null);
                    // Keeps only non-temporary Promo results of the chosen employees on global
                    // profiles, grouped by employee id. Because temporary results are filtered
                    // out, every copied result later has IsTemporary false.
                    var examResultsOfTransferredEmployees = _disconnectedProfileResultsRepository.GetAll()
                                                                                                 .Where(pr => !pr.IsTemporary &&
                                                                                                              pr.ExamType == ProfileExamType.Promo &&
                                                                                                              _employeeIds.Contains(pr.ConcreteEmployeeId) &&
                                                                                                              globalProfiles.ContainsKey(pr.ConcreteProfileId))
                                                                                                 .GroupBy(pr => pr.ConcreteEmployeeId)
                                                                                                 .ToDictionary(r => r.Key, r => r.ToList());

                    //достаем активных сотрудников и удаляем их с НЕ целевой ноды
                    var employeesForMigration = _employeeRepository.Where(e => e.IsActive && _employeeIds.Contains(e.Id)).ToList();
                    // Ids that are inactive or not found locally are dropped silently: they appear
                    // in neither the failures nor the transferred list.
                    var employeesFinallyTransfered = new List<Employee>();
                    // Results already remapped to target profile ids; their cached EmployeeId,
                    // GroupId and ProfileId are set only inside the target unit of work.
                    var pResults = new List<FluentProfileResult>();
                    // Profile links to create on the target, held until the bulk transfer has
                    // created the employees they point at.
                    var epBuffer = new List<EmployeeProfile>();
                    // Counts and messages for profiles that have no target match; they are added
                    // to the bulk result after the target commit.
                    var noGlobalProfiles = new SaveMessages();
                    // Each employee is either fully prepared (copy, links, results) or fully
                    // rejected; nothing partial for a rejected employee reaches the target.
                    foreach (var employee in employeesForMigration)
                    {
                        // Turns false on the first global profile with no target match, and then
                        // blocks the links, results and transfer for this employee.
                        var allGlobalProfilesExist = true;
                        //если на НЕ целевой ноде у сотрудника есть книжки, которые в ноде, на кот. переносим, отсутствуют, то переносить его нельзя
                        foreach (var profile in employee.Profiles.Where(profile => globalProfilesMap.ContainsKey(profile.Id)))
                        {
                            //если, несмотря на совпадения по названиям, книжка все же не найдена по названию, то выводим ошибку
                            if (globalProfilesMap[profile.Id] == null)
                            {
                                // This runs once per unmatched profile, so an employee with two
                                // unmatched profiles gets the login added twice.
                                failedEmployeesLogins.Add(employee.Login);
                                var noGlobalProfile = string.Format(I18N.Domain.Profile.NoGlobalProfile, globalProfiles[profile.Id]);
                                var employeeNotMigrated = string.Format(I18N.Domain.Employee.EmployeeNotMigrated, employee.Login);
                                // Counted per missing profile rather than per employee; with two
                                // unmatched profiles one employee adds 2 to the failed count.
                                noGlobalProfiles.Count++;
                                noGlobalProfiles.Messages.Add(new SaveMessage { Identity = employee.Id.ToString(), Message = noGlobalProfile + ". " + employeeNotMigrated });
                                allGlobalProfilesExist = false;
                                // The loop goes on after a miss, so each remaining unmatched
                                // profile also gets its own message.
                                continue;
                            }
                            // The cast is safe because null values were handled just above.
                            var ep = new EmployeeProfile { EmployeeId = employee.Id, ProfileId = (int)globalProfilesMap[profile.Id] };
                            epBuffer.Add(ep);
                        }
                        // Removes links buffered earlier in the loop for this employee. With
                        // profile A matched and B unmatched, A's link is added and then removed
                        // here.
                        if (!allGlobalProfilesExist)
                            epBuffer.RemoveAll(x => x.EmployeeId == employee.Id);
                        //для тех сотрудников, у кот. есть связанная книжка, подготавливаем сдаваемые ими результаты сдачи книжки
                        if (examResultsOfTransferredEmployees.ContainsKey(employee.Id) && allGlobalProfilesExist)
                        {
                            // Only results whose profile maps to a non-null target id are carried
                            // over; the rest are skipped without a message.
                            foreach (var pResult in
                                examResultsOfTransferredEmployees[employee.Id])
                            {
                                //проверяем наличие книжки под текущим Id на новой ноде
                                if (globalProfilesMap.ContainsKey(pResult.ConcreteProfileId))
                                {
                                    //обрабатываем случай когда книжка на новой ноде отсутствует
                                    if (globalProfilesMap[pResult.ConcreteProfileId] == null) continue;

                                    // Stays empty when the source result has no protocol path or
                                    // its file is missing, so the copied result then has no
                                    // protocol.
                                    var protocolPath = string.Empty;
                                    if (!string.IsNullOrWhiteSpace(pResult.ProtocolPath))
                                    {
                                        // Stored protocol paths are relative to the protocols
                                        // store directory.
                                        var path = Path.Combine(CalvanexPaths.Default.ProtocolsStoreDir, pResult.ProtocolPath);
                                        if (File.Exists(path))
                                        {
                                            // The file is opened read-only and stored again
                                            // through the disk protocol store, keeping its
                                            // extension; the path returned by that store replaces
                                            // the old one.
                                            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                                            {
                                                protocolPath = new Domain.Exam.NHibernate.ProfileResults.ProtocolsStoreBasedOnDisk().Add(fileStream,
                                                                                                                                         (int)fileStream.Length,
                                                                                                                                         Path.GetExtension(path)).Path;
                                            }
                                        }
                                    }

                                    // A field-by-field copy in which only ConcreteProfileId is
                                    // remapped to the target id and ProtocolPath points to the new
                                    // copy.
                                    pResults.Add(new FluentProfileResult
                                    {
                                        ConcreteEmployeeId = employee.Id,
                                        ConcreteProfileId = (int)globalProfilesMap[pResult.ConcreteProfileId],
                                        DatePassed = pResult.DatePassed,
                                        ExamType = pResult.ExamType,
                                        IsTemporary = pResult.IsTemporary,
                                        IsDeleted = pResult.IsDeleted,
                                        KnowledgeControlReason = pResult.KnowledgeControlReason,
                                        PreviousDate = pResult.PreviousDate,
                                        Timestamp = pResult.Timestamp,
                                        NextDate = pResult.NextDate,
                                        IsClosed = pResult.IsClosed,
                                        ProtocolPath = protocolPath,
                                        ProtocolNumber = pResult.ProtocolNumber,
                                        ManualFinish = pResult.ManualFinish,
                                        IsPassed = pResult.IsPassed
                                    });
                                }
                            }
                        }
                        //сотрудник подготавливается к переносу и удалению только если для всех его книжек есть соответствие в целевой ноде
                        if (allGlobalProfilesExist)
                        {
                            // The copy is what goes to the target; the original stays in this
                            // node's session so it can be deleted later.
                            var employeeForTransfer = employee.CopyWithUntouchedAppointmentsAndCompaniesAndPlacements();
                            // The group comes from the target context, and study flows are cleared
                            // so none are carried to the target node.
                            employeeForTransfer.Group = group;
                            employeeForTransfer.StudyFlows = null;
                            employeesFinallyTransfered.Add(employeeForTransfer);
                        }
                    }
                    // Assigned inside the target unit of work and used after it for merging
                    // failures and choosing whom to delete.
                    EmployeesSaveResult result;
                    // All target writes below share this unit of work; if anything throws before
                    // Commit, nothing is committed there, and the local deletions also never
                    // commit.
                    using (var distantUOW = localNodeContext.UnitOfWorkFactory.Create())
                    {
                        // The employees must exist on the target before the links and results that
                        // point to them are inserted.
                        result = employeeBulkRepository.TransferFromOtherNode(employeesFinallyTransfered);

                        //сопоставляем книжки из ноды назначения
                        var employeeProfilesFromTargetNode = disconnectedEmployeeProfileRepository.GetAll((EmployeeProfileFilter)null);
                        // Keeps only links that do not already exist on the target and that belong
                        // to employees the bulk result did not mark as not updated. It loads all
                        // target links and scans them for each candidate.
                        var newEmployeeProfiles = epBuffer.Where(epc => !employeeProfilesFromTargetNode.Any(ep => ep.EmployeeId == epc.EmployeeId &&
                                                                                                                  ep.ProfileId == epc.ProfileId) &&
                                                                        result.DoNotUpdateEmployees.All(e => e != epc.EmployeeId)).ToArray();
                        // Inserted in one call after filtering, so re-running a transfer does not
                        // add the same link twice.
                        disconnectedEmployeeProfileRepository.Insert(newEmployeeProfiles);

                        // Factories that find or create the cached employee, group and profile
                        // rows that results on the target refer to.
                        var nodeProviders = GetNodeProviders(localNodeContext,
                                                             disconnectedAppointmentGroupRepository,
                                                             nodeName,
                                                             nodeDistributionLabel,
                                                             nativeDbConnection);
                        // Each cached group schema is saved through this repository, inside the
                        // target unit of work.
                        var cachedGroupSchemaRepository = localNodeContext.RepositoryFactory.CreateFor<CachedGroupSchema, int>();
                        // Loads the target profile by the remapped id so that a cached profile can
                        // be built from it.
                        var targetNodeProfileRepository = localNodeContext.RepositoryFactory.CreateFor<Profile, int>();
                        // Ids are unique here, and every entry in pResults belongs to an employee
                        // in this dictionary. Results are only gathered when allGlobalProfilesExist is
                        // true, and that same condition adds the employee to
                        // employeesFinallyTransfered, so the lookup below cannot miss.
                        var employeesForMigrationDictionary = employeesFinallyTransfered.ToDictionary(e => e.Id);
                        // Loads every result already on the target once; each new result is
                        // compared against this whole list.
                        var currentResultsFromDisconnectedEmployeeProfileResultsRepository = disconnectedEmployeeProfileResultsRepository.GetAll();
                        //результаты не должны дублироваться. сравниваем по каждому из свойств, при измении которых когда-либо
                        //создавалась новая запись
                        var disconnectedEmployeeProfileResults = new List<FluentProfileResult>(pResults.Count);
                        foreach (FluentProfileResult pResult in pResults)
                        {
                            // Skips a result that matches an existing one on all fields that
                            // CompareFluentProfileResult checks.
                            if (currentResultsFromDisconnectedEmployeeProfileResultsRepository.Any(x => CompareFluentProfileResult(x, pResult))) {
                                continue;
                            }

                            var employee = employeesForMigrationDictionary[pResult.ConcreteEmployeeId];
                            // The GetOrCreate calls reuse cached rows when they exist, so several
                            // results for one employee or profile share them.
                            var newCachedEmployee = nodeProviders.CachedEmployeeFactory.GetOrCreateCachedEmployee(employee);
                            var newGroupSchema = nodeProviders.CachedGroupFactory.GetOrCreateCachedGroup(group);
                            var profile = targetNodeProfileRepository.GetById(pResult.ConcreteProfileId);
                            var newCachedProfile = nodeProviders.CachedProfileFactory.GetOrCreateCachedProfile(profile, nodeProviders.CourseRepository);
                            // Saved for every result, because the same group is used for all of
                            // them.
                            cachedGroupSchemaRepository.Save(newGroupSchema);
                            
                            // These cached ids are what link the result to the target's cached
                            // employee, group and profile rows.
                            pResult.EmployeeId = newCachedEmployee.Id;
                            pResult.GroupId = newGroupSchema.Id;
                            pResult.ProfileId = newCachedProfile.Id;

                            disconnectedEmployeeProfileResults.Add(pResult);
                        }

                        // All surviving results are inserted in one call, before the single commit
                        // of the target unit of work.
                        disconnectedEmployeeProfileResultsRepository.Insert(disconnectedEmployeeProfileResults.ToArray());

                        distantUOW.Commit();
                    }

                    //добавляем неудачно мигрированным сотрудникам их логины
                    if (failedEmployeesLogins.Count > 0)
                    {
                        // Merges this job's rejected logins into the logins reported by the bulk
                        // transfer, so they also block local deletion below.
                        foreach (var failedEmployeesLogin in failedEmployeesLogins)
                        {
                            result.FailedEmployeesLogins.Add(failedEmployeesLogin);
                        }
                    }
                    //добавляем в результат миграции сегодняшние ошибки
                    if (noGlobalProfiles.Count > 0)
                    {
                        // Adds the per-profile miss count to the bulk result's failed count and
                        // exposes the messages under their own key.
                        result.FailedCount += noGlobalProfiles.Count;
                        result.SaveResultMessages.FailedNoGlobalProfile = noGlobalProfiles;
                    }

                    //Если с результата пришли ошибки, то не удаляем сотрудника
                    var employeeRepository = Repository.Of<Employee, Guid>();
                    // Employees whose login failed, or whose non-null personnel number failed,
                    // stay on this node. A null number is never checked against the failed
                    // numbers.
                    var employeeToRemoveFromDistantNode = employeesFinallyTransfered
                        .Where(e => !result.FailedEmployeesLogins.Contains(e.Login)
                                    && (e.Number == null || !result.FailedPersonnelNumbers.Contains(e.Number)));

                    // Ids that are deleted here and returned to the caller as transferred.
                    var transferredEmployees = new List<Guid>();
                    foreach (var employee in employeeToRemoveFromDistantNode)
                    {
                        transferredEmployees.Add(employee.Id);
                        // Deletes through the ambient local repository, so the deletion belongs to
                        // localUOW.
                        employeeRepository.DeleteById(employee.Id);
                    }
                    // Local deletions commit only after the target commit has already succeeded.
                    localUOW.Commit();
                    // TransferredEmployees lists only the employees deleted locally, not every
                    // employee the bulk call accepted.
                    return new TransferEmployeesCalvanexJobResult { Result = result, TransferredEmployees = transferredEmployees };
                }
            }
            finally
            {
                // Runs on success and on any exception, including the missing group.
                localNodeContext.SessionManager.Release();
            }
        }

        //Вынес сравнение в метод, чтобы не засорять тело метода Execute
        private bool CompareFluentProfileResult(FluentProfileResult a, FluentProfileResult b)
        {
            // Two results count as equal when all the fields below match.
            // ProtocolPath and the cached ids are not compared.
            if (a.ConcreteEmployeeId != b.ConcreteEmployeeId) return false;
            if (a.IsClosed != b.IsClosed) return false;
            if (a.Timestamp != b.Timestamp) return false;

            //есть алгоритм сравнения Nullable-Datetime, не хочу повторяться
            Func<DateTime?, DateTime?, bool> f = (x, y) => x.HasValue != y.HasValue || (x.HasValue && y.HasValue && x.Value != y.Value);

            // The lambda returns true when two nullable dates differ: null against a value
            // differs, two nulls are equal, and two values are compared directly.
            if (f(a.NextDate, b.NextDate)) return false;
            if (f(a.DatePassed, b.DatePassed)) return false;
            if (f(a.PreviousDate, b.PreviousDate)) return false;

            if (a.IsTemporary != b.IsTemporary) return false;
            if (a.IsDeleted != b.IsDeleted) return false;
            if (a.ConcreteProfileId != b.ConcreteProfileId) return false;
            if (a.KnowledgeControlReason != b.KnowledgeControlReason) return false;
            if (a.ExamType != b.ExamType) return false;
            if (a.ManualFinish != b.ManualFinish) return false;
            if (a.ProtocolNumber != b.ProtocolNumber) return false;

            // Reached only when every compared field is equal, which makes the pair a duplicate.
            return true;
        }

        /// <summary>
        /// Builds the cached-entity factories and the course repository for the target context. The
        /// caller must already hold the target session, since several parts use the shared native
        /// connection.
        /// </summary>
        private NodeProviders GetNodeProviders(LocalNodeContext context,
                                               IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup,
                                                   AppoinmentGroupFilter> appointmentGroupRepository,
                                               string nodeName,
                                               string localNodeDistributionLabel,
                                               INativeDbConnection nativeDbConnection)
        {
            // Loads course files from the configured courses directory through a crypto service
            // set up with the given distribution name.
            var courseLoader = new EcpCourseLoader(new CryptoService(new FileSystemDistributionInfoProvider("Calvanex")), CalvanexPaths.Default.Courses);
            // File-based course source that the cached course factory and the OrmLite course
            // repository both use.
            var courseRepository = new FileCoursesRepository(courseLoader, CalvanexPaths.Default.Courses, PlatformPaths.Default.Update);
            // Cached profiles depend on cached courses, whose schemas are written with optimistic
            // locking on the shared target connection.
            var cachedProfileFactory = new CachedProfileFactory(context.RepositoryFactory,
                                                                new CachedCourseFactory(context.RepositoryFactory,
                                                                                        courseRepository,
                                                                                        new OptimisticLockDisconnectedCachedCourseSchemaRepository(nativeDbConnection)),
                                                                new CachedAdditionalEventFactory(context.RepositoryFactory));
            // Cached employees are built with appointment groups, company schemas and placement
            // schemas from the target connection.
            var cachedEmployeeFactory = new CachedEmployeeFactory(context.RepositoryFactory,
                                                                  appointmentGroupRepository,
                                                                  new OptimisticLockDisconnectedCachedCompanySchemaRepository(nativeDbConnection),
                                                                  new OptimisticLockDisconnectedCachedPlacementSchemaRepository(nativeDbConnection));
            // Needs only the target repository factory; it is called with the same group for every
            // result.
            var cachedGroupFactory = new CachedGroupFactory(context.RepositoryFactory);
            // Unlike the other parts, this repository gets its connection from the factory chosen
            // for the module database provider, not from the shared native connection.
            var ormLiteCourseRepository = new OrmLiteCourseRepository(new NodeData(_targetNodeId, nodeName, localNodeDistributionLabel),
                                                          DbConnectionFactoryFactoryResolver.ResolveBy(_moduleDatabaseProvider).Create(),
                                                          courseRepository,
                                                          _nodesRepository);

            // The result of this method is used only to attach cached ids to the results being
            // transferred.
            return new NodeProviders
            {
                CachedGroupFactory = cachedGroupFactory,
                CachedEmployeeFactory = cachedEmployeeFactory,
                CachedProfileFactory = cachedProfileFactory,
                CourseRepository = ormLiteCourseRepository
            };
        }
    }
}
