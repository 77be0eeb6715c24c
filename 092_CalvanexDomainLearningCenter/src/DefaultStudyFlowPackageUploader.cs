/*
 * Imports an encrypted study-flow package into the learning center. The bytes are decrypted and
 * deserialized from JSON, validated, and their dates are shifted by the package's UTC offset.
 * Then, inside one unit of work, the flow's group is created or updated, and employees no longer
 * in the flow are removed from it. Employees with usable names are mapped, course codes are
 * resolved to profiles, and logins, the bulk upload and the profile reassignment run under a
 * static lock before the commit. After the unit of work ends, emails to the responsible person and
 * to employees go out on a background task. That task gets unassigned codes, failure messages and
 * already-present employee ids computed in the transaction.
 */
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Security;
using Rendarel.Notifications.Email.Contracts;
using Calvanex.I18N;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvanex.Core;
using Calvanex.Configuration;


namespace Calvanex.Domain.LearningCenter
{
    using Config = Calvanex.Configuration.Config;
    public class DefaultStudyFlowPackageUploader : IStudyFlowPackageUploader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly JALNOTIX.Core.Data.IRepository<Group, int> _groupRepository;
        private readonly IEmployeeBulkRepository _employeeBulkRepository;
        private readonly ILoginGenerator _loginGenerator;
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<ProfileWithOnlyAlternativeName, int[]> _disconnectedProfileWithOnlyAlternativeNameRepository;
        private readonly IDisconnectedEmployeeProfileRepository _disconnectedEmployeeProfileRepository;
        private readonly IEmailNotificationSmtpSettingsProvider _emailNotificationSmtpSettingsProvider;
        private readonly IDisconnectedEmployeeIdsRepository _disconnectedEmployeeIdsRepository;
        private readonly IStudyFlowEmailNotificationsFactory _emailNotificationsFactory;
        private readonly INotificationService _notificationService;
        private readonly IEncryptor _encryptor;
        private readonly ILocalNodeContextFactory _localNodeContextFactory;
        /// <summary>
        /// Static, so login generation, bulk upload and profile reassignment are serialized across
        /// every instance in the process, not just this one.
        /// </summary>
        private static readonly Object _lock = new Object();

        public DefaultStudyFlowPackageUploader(
            IUnitOfWorkFactory unitOfWorkFactory,
            JALNOTIX.Core.Data.IRepository<Group, int> groupRepository,
            IEmployeeBulkRepository employeeBulkRepository,
            ILoginGenerator loginGenerator,
            IReadOnlyDisconnectedEntityRepositoryWithParams<ProfileWithOnlyAlternativeName, int[]> disconnectedProfileWithOnlyAlternativeNameRepository,
            IDisconnectedEmployeeProfileRepository disconnectedEmployeeProfileRepository,
            IEmailNotificationSmtpSettingsProvider emailNotificationSmtpSettingsProvider,
            IDisconnectedEmployeeIdsRepository disconnectedEmployeeIdsRepository,
            IStudyFlowEmailNotificationsFactory emailNotificationsFactory,
            INotificationService notificationService,
            IEncryptor encryptor,
            ILocalNodeContextFactory localNodeContextFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _groupRepository = groupRepository;
            _employeeBulkRepository = employeeBulkRepository;
            _loginGenerator = loginGenerator;
            _disconnectedProfileWithOnlyAlternativeNameRepository = disconnectedProfileWithOnlyAlternativeNameRepository;
            _disconnectedEmployeeProfileRepository = disconnectedEmployeeProfileRepository;
            _emailNotificationSmtpSettingsProvider = emailNotificationSmtpSettingsProvider;
            _disconnectedEmployeeIdsRepository = disconnectedEmployeeIdsRepository;
            _emailNotificationsFactory = emailNotificationsFactory;
            _notificationService = notificationService;
            _encryptor = encryptor;
            _localNodeContextFactory = localNodeContextFactory;
        }

        /// <summary>
        /// Returns the bulk repository's save result. When the package has no employees, it returns
        /// an empty result and sends no notifications.
        /// </summary>
        public EmployeesSaveResult Upload(byte[] package)
        {
            // Decryption or JSON failures propagate as exceptions. A null result is rejected just
            // below.
            StudyFlowPackage flow = DecryptAndDeserialize(package);

            if (flow == null)
            {
                throw new InvalidOperationException(Calvanex.I18N.Domain.StudyFlow.IsNull);
            }

            // The flow id is part of the group search key built in MakeGroupIfNeeded, so an empty
            // id is refused before any data is touched.
            if (flow.Id == Guid.Empty)
            {
                throw new Exception(Calvanex.I18N.Domain.StudyFlow.GuidIsEmprty);
            }

            if (String.IsNullOrWhiteSpace(flow.Name) || String.IsNullOrWhiteSpace(flow.CompanyName))
            {
                throw new Exception(Calvanex.I18N.Domain.StudyFlow.CompanyInfoIsEmpty);
            }

            // Must run before MakeGroupIfNeeded, because the group's exam dates are copied from
            // the flow dates.
            ConvertDatesToUploaderLocalTimeIfPossible(flow);

            List<UnassignedProfile> unassignedProfiles = new();
            string locale;
            Group group;
            EmployeesSaveResult uploadResult;
            List<string> unaddedEmployeesMessages;
            List<Guid> employeeIdsWithoutNotify;

            using (var uow = _unitOfWorkFactory.Create())
            {
                locale = Config.Get<CalvanexConfiguration>().UILocale;
                // When the configured UI locale differs from the thread culture, save messages
                // also carry a second text in the configured locale, and the upload is told so.
                bool needDifferentLocale = locale != System.Threading.Thread.CurrentThread.CurrentCulture.Name;

                group = MakeGroupIfNeeded(flow, locale);

                // An empty flow still updates the group. Passing an empty list makes every current
                // member count as outside the flow, so all of them are removed before the commit.
                if (flow.Employees == null || !flow.Employees.Any())
                {
                    RemoveEmployeesWhoAreOutsideTheFlowAndReturnExistings(group.Id, new List<Employee>());
                    uow.Commit();

                    return new EmployeesSaveResult();
                }

                // Filled by IsFullNameValid for employees dropped for lack of a name. The messages
                // are merged into the upload result later.
                var skippedNamelessEmployeesLoadMessages = new List<SaveMessage>();

                // ToList forces the filter here, so the skip messages exist before the upload. Map
                // only ever sees employees whose name and surname are present or can be split from
                // the full name.
                var employeesFromFlow = flow.Employees
                    .Where(e => IsFullNameValid(e, needDifferentLocale, locale, skippedNamelessEmployeesLoadMessages))
                    .Select(e => Map(e, group))
                    .ToList();

                // Ids already in the group and still in the flow. With NotifyOnce, these employees
                // receive no employee email.
                employeeIdsWithoutNotify = RemoveEmployeesWhoAreOutsideTheFlowAndReturnExistings(group.Id, employeesFromFlow);

                var assignedProfiles = new List<EmployeeProfile>();
                // Runs over all flow employees, including nameless ones dropped above. Their
                // assignments are filtered out inside the lock by employeeIdsFromFlow.
                AssignProfilesByCodes(flow, assignedProfiles, unassignedProfiles);

                lock (_lock)
                {
                    // Logins are generated over the same Employee objects that are uploaded next,
                    // and both steps share the lock.
                    _loginGenerator.Generate(employeesFromFlow.ToArray());

                    uploadResult = _employeeBulkRepository.UploadAsStudyFlow(
                        employeesFromFlow,
                        needDifferentLocale);

                    var employeeIdsFromFlow = new HashSet<Guid>(employeesFromFlow.Select(e => e.Id));
                    // Keeps assignments only for employees the upload did update and that passed
                    // name validation.
                    assignedProfiles = assignedProfiles
                        .Where(a => !uploadResult.DoNotUpdateEmployees.Contains(a.EmployeeId)
                            && employeeIdsFromFlow.Contains(a.EmployeeId))
                        .ToList();

                    // Filtered only by DoNotUpdateEmployees, so codes of nameless skipped
                    // employees still appear in the responsible person's report.
                    unassignedProfiles = unassignedProfiles
                        .Where(a => !uploadResult.DoNotUpdateEmployees.Contains(a.EmployeeId))
                        .ToList();

                    // One entry per updated employee with only EmployeeId set. It is passed to
                    // Remove before the inserts below.
                    var notAssignedProfiles = employeesFromFlow
                        .Where(e => !uploadResult.DoNotUpdateEmployees.Contains(e.Id))
                        .Select(e => new EmployeeProfile { EmployeeId = e.Id })
                        .ToArray();

                    uploadResult.SetFailedNameAndSurnameRequiredMessages(skippedNamelessEmployeesLoadMessages);

                    // Captured as strings now, because the notification task runs after the unit
                    // of work has ended.
                    unaddedEmployeesMessages = uploadResult.SaveResultMessages.ToStringList(needDifferentLocale);

                    _disconnectedEmployeeProfileRepository.Remove(notAssignedProfiles);

                    if (assignedProfiles.Any())
                    {
                        // Insert is called once per employee with all of that employee's profile
                        // rows.
                        foreach (var assignedProfilesGrouped in assignedProfiles.GroupBy(e => e.EmployeeId))
                        {
                            _disconnectedEmployeeProfileRepository.Insert(assignedProfilesGrouped.ToArray());
                        }
                    }

                    // Committed while still holding the lock, so another upload cannot start its
                    // own login generation before this data is committed.
                    uow.Commit();
                }
            }

            // Not awaited: the caller gets the result without waiting for emails.
            // PushNotifications catches and logs its own exceptions.
            Task.Run(() =>
            {
                PushNotifications(flow, group, unassignedProfiles, unaddedEmployeesMessages, uploadResult.FailedCount, employeeIdsWithoutNotify, locale);
            });

            return uploadResult;
        }

        /// <summary>
        /// The decrypted bytes are read as JSON with the ServiceStack serializer into a
        /// StudyFlowPackage.
        /// </summary>
        private StudyFlowPackage DecryptAndDeserialize(byte[] package)
        {
            using (var ms = new MemoryStream(_encryptor.Decrypt(package)))
            {
                return JsonSerializer.DeserializeFromStream<StudyFlowPackage>(ms);
            }
        }

        /// <summary>
        /// With a non-null, non-zero offset, each present date is converted to UTC and the offset
        /// is added. Example: BeginDate 10:00 local on a UTC+3 server gives 07:00 UTC, and an
        /// offset of +5h makes it 12:00. A null or zero offset leaves both dates as they are.
        /// </summary>
        private static void ConvertDatesToUploaderLocalTimeIfPossible(StudyFlowPackage package)
        {
            if (package.UtcOffset is { } utcOffset && utcOffset != TimeSpan.Zero)
            {
                if (package.BeginDate.HasValue)
                {
                    package.BeginDate = package.BeginDate.Value.ToUniversalTime() + utcOffset;
                }

                if (package.EndDate.HasValue)
                {
                    package.EndDate = package.EndDate.Value.ToUniversalTime() + utcOffset;
                }
            }
        }

        private Group MakeGroupIfNeeded(StudyFlowPackage flow, string locale)
        {
            // Example: company "Acme ", distribution 7, id G, name "Q1" gives the key "Acme (7 -
            // G)" and the name "Acme (7 - G): Q1". The name part is outside the key, so renaming
            // the flow updates the same group.
            var studyFlowName4Search = $"{flow.CompanyName.Trim()} ({flow.DistributionId} - {flow.Id})";
            var studyFlowName = $"{studyFlowName4Search}: {flow.Name.Trim()}";

            // The default group must exist, since new groups copy its ExamSettings. If it is
            // missing, a parameterless Exception aborts the upload.
            var defaultGroupId = Config.Get<CalvanexConfiguration>().DefaultGroup;
            var defaultGroup = _groupRepository.FirstOrDefault(e => e.Id == defaultGroupId);
            if (defaultGroup == null)
            {
                throw new Exception();
            }

            // Matches by substring, so the first group whose name contains the key is reused.
            var group = _groupRepository.FirstOrDefault(e => e.Name.Contains(studyFlowName4Search));
            if (group == null)
            {
                // A missing begin or end date falls back to the current server time.
                group = new Group
                {
                    Name = studyFlowName,

                    Description = flow.Description ?? MakeStudyFlowDescription(flow, locale),
                    ExamBeginDate = flow.BeginDate ?? DateTime.Now,
                    ExamEndDate = flow.EndDate ?? DateTime.Now,
                    ExamSettings = defaultGroup.ExamSettings
                };
            }
            else
            {
                // An existing group is reactivated and its name, description and dates are
                // overwritten. Its ExamSettings are kept.
                group.Name = studyFlowName;
                group.IsActive = true;
                group.Description = flow.Description ?? MakeStudyFlowDescription(flow, locale);
                group.ExamBeginDate = flow.BeginDate ?? DateTime.Now;
                group.ExamEndDate = flow.EndDate ?? DateTime.Now;
            }

            // Whole days, truncated. Example: from the 1st 09:00 to the 3rd 08:00 is 1.96 days,
            // giving 1. Zero or negative spans, such as both dates defaulted to now, become 1.
            int durationOfExam = (int)(group.ExamEndDate - group.ExamBeginDate).TotalDays;
            if (durationOfExam <= 0)
            {
                durationOfExam = 1;
            }

            group.DurationOfExam = durationOfExam;
            _groupRepository.Save(group);

            return group;
        }

        /// <summary>
        /// Example: the group holds {A, B, C} and the flow lists {B, C, D}. A is removed and {B, C}
        /// is returned. D is left for the bulk upload.
        /// </summary>
        private List<Guid> RemoveEmployeesWhoAreOutsideTheFlowAndReturnExistings(int groupId, ICollection<Employee> employeesFromFlow)
        {
            var employeeIdsInSFGroup = _disconnectedEmployeeIdsRepository.GetAll(
                new EmployeeIdsFilter
                {
                    GroupId = groupId
                });

            // ToList evaluates the intersection before the removal below changes the repository.
            var intersect = employeeIdsInSFGroup.Intersect(employeesFromFlow.Select(e => e.Id)).ToList();

            var employeeIdsOutsideTheFlow = employeeIdsInSFGroup
                .Except(employeesFromFlow.Select(e => e.Id));

            var employeeIdsForRemove = employeeIdsOutsideTheFlow.ToArray();

            _disconnectedEmployeeIdsRepository.Remove(employeeIdsForRemove);

            return intersect;
        }

        private void AssignProfilesByCodes(
            StudyFlowPackage flow,
            List<EmployeeProfile> assignedProfiles,
            ICollection<UnassignedProfile> unassignedProfiles)
        {
            // Keys are trimmed, lowercased alternative names with the version stripped. Several
            // profiles can share a key, so one code may assign several profiles. Profiles without
            // an alternative name can never match.
            var profilesMap = _disconnectedProfileWithOnlyAlternativeNameRepository
                .GetAll(null)
                .Where(p => p.AlternativeName != null)
                .GroupBy(p => MaterialVersionService.FetchCourseCodeWithoutVersion(p.AlternativeName.Trim().ToLower()))
                .ToDictionary(g => g.Key, g => g.ToList());

            foreach (var e in flow.Employees)
            {
                // Employees without codes add nothing. flow.Employees is non-empty here, because
                // Upload returns earlier otherwise.
                if (e.Codes != null && e.Codes.Any())
                {
                    assignedProfiles.AddRange(e.Codes
                        .Where(c => !String.IsNullOrWhiteSpace(c))
                        .SelectMany(c =>
                        {
                            // Normalized the same way as the map keys, so matching ignores case,
                            // surrounding spaces and version.
                            var code = MaterialVersionService.FetchCourseCodeWithoutVersion(c.Trim().ToLower());
                            // An unknown code is recorded with its original text for the
                            // responsible email. An empty list is returned, so no EmployeeProfile
                            // is produced for it.
                            if (!profilesMap.TryGetValue(code, out var profilesWithCertainCode))
                            {
                                unassignedProfiles.Add(new UnassignedProfile
                                {
                                    EmployeeId = e.EmployeeId,
                                    EmployeeFullName = e.EmployeeFullName,
                                    ProfileAlternativeName = c
                                });
                                profilesWithCertainCode = new List<ProfileWithOnlyAlternativeName>();
                            }
                            return profilesWithCertainCode;
                        })
                        .Select(p => new EmployeeProfile
                        {
                            EmployeeId = e.EmployeeId,
                            ProfileId = p.Id
                        }));
                }
            }
        }

        /// <summary>
        /// Runs on the background task after Upload's unit of work is gone, so it opens a unit of
        /// work from a local node context instead.
        /// </summary>
        private void PushNotifications(
            StudyFlowPackage flow,
            Group group,
            IReadOnlyList<UnassignedProfile> unassignedProfiles,
            IReadOnlyList<string> unaddedEmployeesMessages,
            int unaddedEmployeesCount,
            ICollection<Guid> employeeIdsWithoutNotify,
            string local)
        {
            // Nothing to report when the flow had no employees.
            if (flow.Employees == null || !flow.Employees.Any())
            {
                return;
            }

            try
            {
                var emailSettings = _emailNotificationSmtpSettingsProvider.Get();

                // Without SMTP settings, no email is sent at all.
                if (emailSettings == null)
                {
                    return;
                }

                var nodeName = PContext.ExecutingModule.Context.NodeData.Name;

                var localContext = _localNodeContextFactory.Create(nodeName);

                // Built on the local context's session manager, so its queries run inside the unit
                // of work opened below.
                var flattenedProfileResultRepository = new FlattenedProfileResultRepositoryWithJoinInMemory(
                    new NativeDbConnectionBasedOnExternalSessionManager(localContext.SessionManager));

                using (localContext.UnitOfWorkFactory.Create())
                {
                    // Sent once per upload, before any employee email.
                    PushResponsibleNotification(unassignedProfiles, flow, group, emailSettings, unaddedEmployeesMessages, unaddedEmployeesCount, local);

                    foreach (var employee in flow.Employees)
                    {
                        // With NotifyOnce, employees who were already in the group before this
                        // upload are skipped. Newcomers are still notified.
                        if (flow.NotifyOnce && employeeIdsWithoutNotify != null && employeeIdsWithoutNotify.Contains(employee.EmployeeId))
                        {
                            continue;
                        }

                        // One query per employee for their current profile results.
                        var employeeCurrentExams = flattenedProfileResultRepository
                            .GetAll(new PartitionParams
                            {
                                Filter = new FlattenedProfileResultFilter
                                {
                                    EmployeeIds = new[] { employee.EmployeeId }
                                }
                            })
                            .ProfileResult;

                        // Employees with no exams get no email.
                        if (!employeeCurrentExams.Any())
                        {
                            continue;
                        }

                        var batch = new StudyFlowProfileExamsBatch
                        {
                            SmtpSettings = emailSettings,
                            Timestamp = DateTime.Now,
                            NodeUrl = flow.CloudUrl,
                            Exams = employeeCurrentExams,
                            BeginDate = flow.BeginDate,
                            EndDate = flow.EndDate,
                            ResponsibleEmail = flow.ResponsibleEmail,
                            DurationOfExam = group.DurationOfExam,
                            StudyFlowEmployeesCount = flow.Employees.Count,
                            UnassignedProfiles = new List<UnassignedProfile>()
                        };

                        // The employee's own locale is preferred, with the configured locale as
                        // the fallback.
                        var result = _emailNotificationsFactory.MakeEmployeeNotification(batch, employee.UILocale ?? local);

                        if (result.Notifications.Any())
                        {
                            _notificationService.Send(emailSettings, result.Notifications);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged only. Because this runs inside Task.Run, nothing reaches the caller, and
                // one failure stops the remaining emails.
                CalvanexApplication.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reports unassigned codes, failure messages and the failed count to the flow's
        /// responsible email address, in the configured locale.
        /// </summary>
        private void PushResponsibleNotification(
            IReadOnlyList<UnassignedProfile> unassignedProfiles,
            StudyFlowPackage flow,
            Group group,
            EmailNotificationSmtpSettings settings,
            IReadOnlyList<string> unaddedEmployeesMessages,
            int unaddedEmployeesCount,
            string local)
        {
            var batch = new StudyFlowProfileExamsBatch
            {
                SmtpSettings = settings,
                Timestamp = DateTime.Now,
                NodeUrl = flow.CloudUrl,
                UnassignedProfiles = unassignedProfiles,
                BeginDate = flow.BeginDate,
                EndDate = flow.EndDate,
                ResponsibleEmail = flow.ResponsibleEmail,
                DurationOfExam = group.DurationOfExam,
                StudyFlowEmployeesCount = flow.Employees.Count,
                UnaddedEmployeesMessages = unaddedEmployeesMessages,
                UnaddedEmployeesCount = unaddedEmployeesCount
            };

            var result = _emailNotificationsFactory.MakeResponsibleNotification(batch, local);

            // Send is skipped when the factory produced no notifications.
            if (!result.Notifications.Any())
            {
                return;
            }

            _notificationService.Send(settings, result.Notifications);
        }

        /// <summary>
        /// Accepts an employee when name and surname are both given, or when both can be split from
        /// the full name. Otherwise it adds a message in the thread culture, plus one in the
        /// configured locale when the two differ, and returns false.
        /// </summary>
        private static bool IsFullNameValid(StudyFlowEmployee sfe, bool needDifferentLocale, string locale, ICollection<SaveMessage> employeeLoadMessages)
        {
            if (!String.IsNullOrWhiteSpace(sfe.EmployeeName) && !string.IsNullOrWhiteSpace(sfe.EmployeeSurname))
            {
                return true;
            }

            var (name, surname, _) = Employee.SplitEmployeeFio(sfe.EmployeeFullName);

            if (!string.IsNullOrWhiteSpace(surname) && !string.IsNullOrWhiteSpace(name))
            {
                return true;
            }

            employeeLoadMessages.Add(new SaveMessage
            {
                Identity = sfe.ToString(),
                Message = String.Format(
                    Calvanex.I18N.Calvanex.Employee.FirstAndLastNameFieldsRequired,
                    string.IsNullOrWhiteSpace(sfe.EmployeeName) ? String.Empty : sfe.EmployeeName,
                    string.IsNullOrWhiteSpace(sfe.EmployeeSurname) ? String.Empty : sfe.EmployeeSurname,
                    sfe.EmployeeId),
                MessageInDifferentLocale = needDifferentLocale
                    ? string.Format(
                        Calvanex.I18N.Calvanex.Employee.ResourceManager.GetString("FirstAndLastNameFieldsRequired", new CultureInfo(locale)),
                        string.IsNullOrWhiteSpace(sfe.EmployeeName) ? String.Empty : sfe.EmployeeName,
                        string.IsNullOrWhiteSpace(sfe.EmployeeSurname) ? String.Empty : sfe.EmployeeSurname,
                        sfe.EmployeeId)
                    : null
            });

            return false;
        }

        private static Employee Map(StudyFlowEmployee e, Group g)
        {
            // If either part is missing, all three name parts are replaced from the split full
            // name, overwriting any given part. The package's employee object is changed in place.
            if (string.IsNullOrWhiteSpace(e.EmployeeName) || string.IsNullOrWhiteSpace(e.EmployeeSurname))
            {
                var (employeeSurname, employeeName, employeeMiddlename) = Employee.SplitEmployeeFio(e.EmployeeFullName);

                e.EmployeeName = employeeName;
                e.EmployeeSurname = employeeSurname;
                e.EmployeeGivenname = employeeMiddlename;
            }

            // Birthday is parsed with DateTime.Parse in the thread culture. An unparseable value
            // throws and aborts the whole upload.
            var employee = new Employee
            {
                Id = e.EmployeeId,
                Name = e.EmployeeName,
                Surname = e.EmployeeSurname,
                GivenName = e.EmployeeGivenname,
                Email = e.EmployeeEmail,
                Company = string.IsNullOrWhiteSpace(e.CompanyName) ? null : new Company { Name = e.CompanyName.Trim(), IsActive = true },
                Group = g,
                Placement = string.IsNullOrWhiteSpace(e.PlacementName) ? null : new Placement { Name = e.PlacementName, IsActive = true },
                Snils = e.Snils,
                Birthday = string.IsNullOrWhiteSpace(e.Birthday) ? (DateTime?)null : DateTime.Parse(e.Birthday),
                UILocale = e.UILocale
            };

            if (!string.IsNullOrWhiteSpace(e.AppointmentName))
            {
                // The "#*#" separator takes precedence over commas. Example: "Engineer, Lead"
                // yields the appointments "Engineer" and "Lead", while "A#*#B, C" yields "A" and
                // "B, C". Empty segments such as in "A,,B" still become appointments with an empty
                // name.
                if (e.AppointmentName.Contains("#*#"))
                {
                    foreach (var appointmentName in e.AppointmentName.Split(new[] { "#*#" }))
                    {
                        employee.AddAppointment(new Appointment { Name = appointmentName.Trim(), IsActive = true });
                    }
                }
                else
                {
                    foreach (var appointmentName in e.AppointmentName.Split(new char[] { ',' }))
                    {
                        employee.AddAppointment(new Appointment { Name = appointmentName.Trim(), IsActive = true });
                    }
                }
            }

            return employee;
        }

        /// <summary>
        /// Default description: the resource text is looked up in the configured locale and filled
        /// with the package id and company name.
        /// </summary>
        private static string MakeStudyFlowDescription(StudyFlowPackage package, string locale)
        {
            return String.Format(
                Calvanex.I18N.Domain.LearningCenter.ResourceManager
                    .GetString("StudyFlowDefaultDescription",
                        new CultureInfo(locale)
                        {
                            DateTimeFormat = { ShortDatePattern = "dd.MM.yyyy" }
                        }),
                package.Id,
                package.CompanyName);
        }
    }
}
