/*
 * Imports a batch of employees into a group together with their profile assignments, and settles
 * which of those profiles must be marked finished. Assign opens a unit of work, resolves the
 * group, maps each request item to an Employee and resolves requested profile names or name hashes
 * to profile ids. Inside a lock shared by all instances it builds finish records from the stored
 * profile results, generates logins and uploads the employees. It then inserts only new
 * employee-profile links, finishes the remaining profiles and shifts exceeded ones. Commit is
 * reached only when every earlier step has succeeded without throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.Dto;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Services;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Extensions;
using JALNOTIX.Core.Extensions;
using Remotion.Linq.Utilities;
using Calvanex.Configuration;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultProfileAssigner : IProfileAssigner
    {
        private readonly ILoginGenerator _loginGenerator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRepository<Group, int> _groupRepository;
        private readonly IEmployeeBulkRepository _employeeBulkRepository;
        private readonly IRepository<ProfileResultSchema, int> _profileResultRepository;
        private readonly IDisconnectedManualProfileFinalizer _disconnectedManualProfileFinalizer;
        private readonly IDisconnectedEmployeeProfileRepository _disconnectedEmployeeProfileRepository;
        private readonly IReadOnlyDisconnectedEntityRepositoryWithParams<ProfileWithOnlyAlternativeName, int[]> _disconnectedProfileWithOnlyAlternativeNameRepository;


        /// <summary>
        /// Static, so every DefaultProfileAssigner in the process waits on the same monitor, and
        /// concurrent Assign calls run their read-upload-write sections one at a time.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Each dependency is required; the first null argument in parameter order raises
        /// ArgumentNullException carrying that parameter's name.
        /// </summary>
        public DefaultProfileAssigner(
            ILoginGenerator loginGenerator,
            IUnitOfWorkFactory unitOfWorkFactory,
            IRepository<Group, int> groupRepository,
            IEmployeeBulkRepository employeeBulkRepository,
            IRepository<ProfileResultSchema, int> profileResultRepository,
            IDisconnectedManualProfileFinalizer disconnectedManualProfileFinalizer,
            IDisconnectedEmployeeProfileRepository disconnectedEmployeeProfileRepository,
            IReadOnlyDisconnectedEntityRepositoryWithParams<ProfileWithOnlyAlternativeName, int[]> disconnectedProfileWithOnlyAlternativeNameRepository)
        {
            if (loginGenerator == null)
            {
                throw new ArgumentNullException(nameof(loginGenerator));
            }

            if (unitOfWorkFactory == null)
            {
                throw new ArgumentNullException(nameof(unitOfWorkFactory));
            }

            if (groupRepository == null)
            {
                throw new ArgumentNullException(nameof(groupRepository));
            }

            if (employeeBulkRepository == null)
            {
                throw new ArgumentNullException(nameof(employeeBulkRepository));
            }

            if (profileResultRepository == null)
            {
                throw new ArgumentNullException(nameof(profileResultRepository));
            }

            if (disconnectedManualProfileFinalizer == null)
            {
                throw new ArgumentNullException(nameof(disconnectedManualProfileFinalizer));
            }

            if (disconnectedEmployeeProfileRepository == null)
            {
                throw new ArgumentNullException(nameof(disconnectedEmployeeProfileRepository));
            }

            if (disconnectedProfileWithOnlyAlternativeNameRepository == null)
            {
                throw new ArgumentNullException(nameof(disconnectedProfileWithOnlyAlternativeNameRepository));
            }

            _loginGenerator = loginGenerator;
            this._unitOfWorkFactory = unitOfWorkFactory;
            this._groupRepository = groupRepository;
            this._employeeBulkRepository = employeeBulkRepository;
            this._profileResultRepository = profileResultRepository;
            this._disconnectedManualProfileFinalizer = disconnectedManualProfileFinalizer;
            this._disconnectedEmployeeProfileRepository = disconnectedEmployeeProfileRepository;
            this._disconnectedProfileWithOnlyAlternativeNameRepository = disconnectedProfileWithOnlyAlternativeNameRepository;
        }

        /// <summary>
        /// The returned value is the upload's result, which replaces the empty instance created
        /// first. Employees it lists in DoNotUpdateEmployees get no new profile links and no finish
        /// records.
        /// </summary>
        public EmployeesSaveResult Assign(int groupId, params AssignProfiles4Employee[] assignProfiles4Employees)
        {
            var result = new EmployeesSaveResult();

            // Runs before any unit of work is created, so a null or empty batch touches no
            // storage.
            if (assignProfiles4Employees == null || !assignProfiles4Employees.Any())
            {
                throw new ArgumentEmptyException(nameof(assignProfiles4Employees));
            }

            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                // Group lookup and mapping run outside the lock. A missing id or full name, or an
                // unparsable birthday, therefore aborts the call before anything is written.
                var group = FetchGroupByOrDefaultGroup(groupId);

                List<Employee> employees = assignProfiles4Employees.Select(e => Map(e, group)).ToList();

                var assignedProfiles = new List<EmployeeProfile>();

                // Name matches and hash matches are added in separate passes, so one
                // employee-profile pair can appear more than once in assignedProfiles.
                AssignProfiles(assignedProfiles, assignProfiles4Employees);

                lock (_lock)
                {
                    // Built inside the lock and before the upload, from profile results as they
                    // stand at that moment.
                    ICollection<MonitoringFinishProfile> forceFinishedProfiles = MakeFinishProfiles(assignedProfiles);

                    // Logins are generated for every mapped employee, including any the upload
                    // later places in DoNotUpdateEmployees.
                    _loginGenerator.Generate(employees.ToArray());
                    result = _employeeBulkRepository.UploadAsStudyFlow(employees, false);

                    // Read after the upload, keyed by employee id; these existing links are the
                    // baseline against which OnlyInsertNew decides which of the new links to
                    // write.
                    var existingAssignedProfiles = FetchExistingAssignedProfiles(assignProfiles4Employees);

                    if (assignedProfiles.Any())
                    {
                        foreach (var assignedProfile in assignedProfiles.GroupBy(e => e.EmployeeId))
                        {
                            if (result.DoNotUpdateEmployees.Contains(assignedProfile.Key))
                            {
                                continue;
                            }

                            // An employee with no stored links gets an empty baseline, so all of
                            // that employee's resolved links are offered for insertion.
                            _disconnectedEmployeeProfileRepository.OnlyInsertNew(
                                assignedProfile.ToList(),
                                existingAssignedProfiles.ContainsKey(assignedProfile.Key)
                                    ? existingAssignedProfiles[assignedProfile.Key]
                                    : new List<EmployeeProfile>(),
                                EmployeeProfile.EmployeeIdProfileIdComparer);
                        }

                        // Applies the same skip rule to the finish records that was applied to the
                        // links above.
                        forceFinishedProfiles = forceFinishedProfiles
                            .Where(p => !result.DoNotUpdateEmployees.Contains(p.EmployeeId)).ToList();

                        if (forceFinishedProfiles.Any())
                        {
                            // After Finish, every finish record is passed to
                            // ShiftProfile4Exceeded; records without IsExceeded return from it
                            // unchanged.
                            _disconnectedManualProfileFinalizer.Finish(forceFinishedProfiles, true);

                            foreach (var forceFinishedProfile in forceFinishedProfiles)
                            {
                                ShiftProfile4Exceeded(forceFinishedProfile);
                            }
                        }
                    }

                    // Committing before the lock is released means a waiting call builds its
                    // finish records only after these writes have been committed.
                    unitOfWork.Commit();
                }
            }

            return result;
        }

        /// <summary>
        /// При дозачете, если экзамен не временный и был провален - все слоты становятся вневременными
        /// </summary>
        private void ShiftProfile4Exceeded(MonitoringFinishProfile profile)
        {
            // A null record, or one that is not exceeded, leaves profile results untouched.
            if (profile is null || !profile.IsExceeded)
            {
                return;
            }

            // Picks the newest non-deleted regular result for this employee and profile, newest
            // Timestamp first, ties broken by the higher Id.
            var profileResult = _profileResultRepository
                .Where(r => r.ConcreteProfileId == profile.ProfileId &&
                            r.ConcreteEmployeeId == profile.EmployeeId &&
                            r.ExamType == ProfileExamType.Regular &&
                            !r.IsDeleted)
                .OrderByDescending(r => r.Timestamp)
                .ThenByDescending(r => r.Id)
                .FirstOrDefault();

            var now = DateTime.Now;
            // When no result exists, a new temporary regular result is created with NextDate and
            // Timestamp both set to now. When one is found, it keeps its fields and only NextDate
            // moves to now.
            if (profileResult is null || !profileResult.IsTemporary && profileResult.ExamType != ProfileExamType.Regular)
            {
                profileResult = new ProfileResultSchema()
                {
                    ConcreteEmployeeId = profile.EmployeeId,
                    ConcreteProfileId = profile.ProfileId,
                    NextDate = now,
                    IsTemporary = true,
                    Timestamp = now,
                    ExamType = ProfileExamType.Regular
                };
            }
            else
            {
                profileResult.NextDate = now;
            }

            // Both paths leave the result open before it is saved.
            profileResult.IsClosed = false;

            _profileResultRepository.Save(profileResult);
        }

        private Group FetchGroupByOrDefaultGroup(int groupId)
        {
            // Zero selects the configured default group; any other id is looked up as given.
            if (groupId == 0)
            {
                groupId = Config.Get<CalvanexConfiguration>().DefaultGroup;
            }

            Group group = _groupRepository.FirstOrDefault(e => e.Id == groupId);

            // An id that matches no group, including a configured default that does not exist,
            // throws ArgumentException with the formatted message.
            if (group == null)
            {
                throw new ArgumentException(string.Format(I18N.Domain.Group.GroupNotExist, groupId));
            }

            return group;
        }

        /// <summary>
        /// Validates one request item and builds an unsaved Employee from it. A blank name or
        /// surname causes the full name to be split, and all three name parts on the request item
        /// itself are overwritten, given name included.
        /// </summary>
        private static Employee Map(AssignProfiles4Employee e, Group g)
        {
            if (e.EmployeeId == Guid.Empty)
            {
                throw new Exception(I18N.Domain.Employee.MissingId);
            }

            if (string.IsNullOrWhiteSpace(e.EmployeeFullName))
            {
                throw new Exception(I18N.Domain.Employee.MissingFullName);
            }

            if (string.IsNullOrWhiteSpace(e.EmployeeName) || string.IsNullOrWhiteSpace(e.EmployeeSurname))
            {
                (string surname, string name, string givenname) = Employee.SplitEmployeeFio(e.EmployeeFullName);
                e.EmployeeName = name;
                e.EmployeeSurname = surname;
                e.EmployeeGivenname = givenname;
            }

            // Birthday goes through DateTime.Parse with the current culture, so an unparsable
            // string throws FormatException. A fresh active Company is created per employee from
            // the trimmed name, or null when blank; Snils is copied as is.
            var result = new Employee()
            {
                Id = e.EmployeeId,
                Name = e.EmployeeName,
                Surname = e.EmployeeSurname,
                GivenName = e.EmployeeGivenname,
                Birthday = string.IsNullOrWhiteSpace(e.Birthday) ? default(DateTime?) : DateTime.Parse(e.Birthday),
                Group = g,
                Company = string.IsNullOrWhiteSpace(e.CompanyName)
                    ? null
                    : new Company() { Name = e.CompanyName.Trim(), IsActive = true },
                Snils = e.Snils
            };

            if (!string.IsNullOrWhiteSpace(e.AppointmentName))
            {
                // The separator "#*#" takes precedence over commas. For example, "A#*#B, C" yields
                // appointments "A" and "B, C", while "A, B" yields "A" and "B"; every piece is
                // trimmed.
                if (e.AppointmentName.Contains("#*#"))
                {
                    foreach (var appointmentName in e.AppointmentName.Split("#*#"))
                    {
                        result.AddAppointment(
                            new Appointment()
                            {
                                Name = appointmentName.Trim(),
                                IsActive = true
                            });
                    }
                }
                else
                {
                    foreach (var appointmentName in e.AppointmentName.Split(','))
                    {
                        result.AddAppointment(
                            new Appointment()
                            {
                                Name = appointmentName.Trim(),
                                IsActive = true
                            });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the whole profile list once per call. If it is empty or null, nothing is added and
        /// the batch proceeds with no links or finish records.
        /// </summary>
        private void AssignProfiles(List<EmployeeProfile> assignedProfiles,
            IEnumerable<AssignProfiles4Employee> assignProfiles4Employees)
        {
            ICollection<ProfileWithOnlyAlternativeName> profiles = _disconnectedProfileWithOnlyAlternativeNameRepository.GetAll(null);

            if (profiles == null || !profiles.Any()) return;

            foreach (AssignProfiles4Employee assignProfiles4Employee in assignProfiles4Employees)
            {
                if (assignProfiles4Employee.AssignProfiles != null && assignProfiles4Employee.AssignProfiles.Any())
                {
                    // Matching trims and lowercases both sides with the current culture, so " Fire
                    // Safety " matches "fire safety". Every profile sharing that alternative name
                    // yields its own link, and each link copies the entry's passed date, exceeded
                    // flag, proctoring flag and scores.
                    assignedProfiles.AddRange(assignProfiles4Employee.AssignProfiles.Where(ap => ap != null && !String.IsNullOrWhiteSpace(ap.ProfileName))
                        .SelectMany(
                            ap => profiles.Where(p => p.AlternativeName != null && p.AlternativeName.Trim().ToLower() == ap.ProfileName.Trim().ToLower())
                                .Select(p => new EmployeeProfile()
                                {
                                    ProfileId = p.Id,
                                    EmployeeId = assignProfiles4Employee.EmployeeId,
                                    DatePassed = ap.DatePassed,
                                    IsExceeded = ap.IsExceeded,
                                    NotApprovedByProctoring = ap.NotApprovedByProctoring,
                                    AttemptsScores = ap.AttemptsScores
                                })));
                    // Hash matching uses the MD5 of the untrimmed alternative name's UTF-8 bytes,
                    // compared byte by byte with ProfileNameHash. The hash is recomputed for each
                    // profile and each entry. An entry carrying both a name and a matching hash
                    // yields two links to the same profile.
                    assignedProfiles.AddRange(assignProfiles4Employee.AssignProfiles.Where(ap => ap != null && ap.ProfileNameHash != null)
                        .SelectMany(
                            ap => profiles.Where(p => !String.IsNullOrEmpty(p.AlternativeName) && ComputeHash(p.AlternativeName).SequenceEqual(ap.ProfileNameHash))
                                .Select(p => new EmployeeProfile()
                                {
                                    ProfileId = p.Id,
                                    EmployeeId = assignProfiles4Employee.EmployeeId,
                                    DatePassed = ap.DatePassed,
                                    IsExceeded = ap.IsExceeded,
                                    NotApprovedByProctoring = ap.NotApprovedByProctoring,
                                    AttemptsScores = ap.AttemptsScores
                                })));
                }
            }
        }

        /// <summary>
        /// Returns null for null or empty input. The caller filters out empty alternative names
        /// first, so SequenceEqual never receives null from here.
        /// </summary>
        private static byte[] ComputeHash(string content)
        {
            if (string.IsNullOrEmpty(content)) return null;
            
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(content));
            }
        }

        /// <summary>
        /// Only employees that already have links appear as keys. Assign checks ContainsKey rather
        /// than relying on a default entry.
        /// </summary>
        private IDictionary<Guid, List<EmployeeProfile>> FetchExistingAssignedProfiles(
            IEnumerable<AssignProfiles4Employee> assignProfiles4Employees)
        {
            var filter = new EmployeeProfileFilter()
            {
                EmployeeIds = assignProfiles4Employees.Select(e => e.EmployeeId).Distinct().ToArray()
            };

            return _disconnectedEmployeeProfileRepository.GetAll(filter)
                .GroupBy(e => e.EmployeeId)
                .ToDictionary(e => e.Key, e => e.ToList());
        }

        /// <summary>
        /// Keeps links that carry DatePassed and removes duplicates by employee, profile and exact
        /// DatePassed, keeping the first. It then drops any link already backed by a non-deleted
        /// profile result with the same employee and profile, whose DatePassed equals the link's
        /// date part. For a non-exceeded link, a result of any exam type counts; for an exceeded
        /// link, only a Temporary one does. Each remaining distinct link costs one repository
        /// query.
        /// </summary>
        private ICollection<MonitoringFinishProfile> MakeFinishProfiles(IEnumerable<EmployeeProfile> assignedProfiles)
        {
            return assignedProfiles
                .Where(e => e.DatePassed.HasValue)
                .GroupBy(e => new { e.EmployeeId, e.ProfileId, e.DatePassed })
                .Select(g => g.First())
                .Where(e =>
                {
                    // Only the date part is compared, so a DatePassed of 14:30 matches a stored
                    // DatePassed at midnight of the same day. FinishDateTime below still keeps the
                    // full time.
                    var datePassed = e.DatePassed?.Date;
                    return !_profileResultRepository.Any(pr => pr.ConcreteEmployeeId == e.EmployeeId
                                                               && pr.ConcreteProfileId == e.ProfileId
                                                               && pr.DatePassed == datePassed
                                                               && !pr.IsDeleted
                                                               && (!e.IsExceeded || pr.ExamType == ProfileExamType.Temporary)
                                                               );
                })
                .Select(e => new MonitoringFinishProfile()
                {
                    EmployeeId = e.EmployeeId,
                    ProfileId = e.ProfileId,
                    FinishDateTime = e.DatePassed.Value,
                    IsExceeded = e.IsExceeded,
                    NotApprovedByProctoring = e.NotApprovedByProctoring,
                    AttemptsScores = e.AttemptsScores
                }).ToList();
        }
    }
}
