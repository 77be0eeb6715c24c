/*
 * Builds test attempts for an employee and a course: exams, preliminary exams, training exams and
 * express tests on a whole course or on one topic. The public methods resolve the course and the
 * employee (with the group loaded). The private builders then run in a chain: CreateExamAttempt
 * loads the facade and configuration, CreateExamAttemptBase caches the course and picks a ticket,
 * CreateAttemptBase fills the fields and settings every attempt shares, and PopulateQuestionTasks
 * turns the chosen questions into numbered tasks. The Cached* factories, built once in the
 * constructor over the same native connection, map live entities onto cached schema rows that
 * attempts reference. Exam and preliminary requests reuse an attempt the provider returns; the
 * other kinds always save a new attempt inside a committed unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Configuration;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Events;
using Calvanex.Domain.Exam.NHibernate.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.NHibernate.Schema.Views;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Settings = JALNOTIX.Core.Properties.Settings;

namespace Calvanex.Domain.Exam.NHibernate.Attempts 
{
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

    public partial class NHibernateAttemptFactory : IAttemptFactory, IFlattendAttemptFactory
    {
        private readonly IRepositoryFactory _repoFactory;
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly ISessionManager _sessionManager;
        private readonly ICourseRepository _courseRepository;
        private readonly IShuffler _shuffler;
        private readonly IMaterialCodesWithExamAreasProvider _materialCodesWithExamAreasProvider;
        private readonly IProfileExamAreaProvider _profileExamAreaProvider;
        private readonly IExistingAttemptProvider _existingAttemptProvider;
        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        private readonly INativeDbConnection _nativeDbConnection;
        private readonly IFlattenedProfileResultRepository _flattenedProfileResultRepository;
        private readonly IDisconnectedCourseByTagRepository _disconnectedCourseByTagRepository;
        /// <summary>
        /// These factories are built by the constructor rather than injected, so they live as long
        /// as this factory and are shared by every attempt it builds.
        /// </summary>
        private readonly CachedEmployeeFactory _cachedEmployeeFactory;
        private readonly CachedTopicFactory _cachedTopicFactory;
        private readonly CachedQuestionFactory _cachedQuestionFactory;
        private readonly CachedCourseFactory _cachedCourseFactory;
        private readonly CachedGroupFactory _cachedGroupFactory;
        private readonly CachedTicketFactory _cachedTicketFactory;
        private readonly CachedExamResponsibleFactory _cachedResponsibleFactory;
        private readonly CachedSiteFactory _cachedSiteFactory;

        public NHibernateAttemptFactory(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory, ISessionManager sessionManager,
            ICourseRepository courseRepository, Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, IShuffler shuffler,
            IMaterialCodesWithExamAreasProvider materialCodesWithExamAreasProvider,
            IProfileExamAreaProvider profileExamAreaProvider,
            IExistingAttemptProvider existingAttemptProvider, IReadOnlyDisconnectedEntityRepositoryWithParams<AppoinmentGroup, AppoinmentGroupFilter> appointmentGroupRepository,
            INativeDbConnection nativeDbConnection, IFlattenedProfileResultRepository flattenedProfileResultRepository,
            IDisconnectedCourseByTagRepository disconnectedCourseByTagRepository)
        {
            if (repoFactory == null) { throw new ArgumentNullException("repoFactory"); }
            if (uowFactory == null) { throw new ArgumentNullException("uowFactory"); }
            if (sessionManager == null) { throw new ArgumentNullException("sessionManager"); }
            if (courseRepository == null) { throw new ArgumentNullException("courseRepository"); }
            if (facadeRepository == null) { throw new ArgumentNullException("facadeRepository"); }
            if (shuffler == null) { throw new ArgumentNullException("shuffler"); }
            if (materialCodesWithExamAreasProvider == null) { throw new ArgumentNullException("materialCodesWithExamAreasProvider"); }
            if (profileExamAreaProvider == null) { throw new ArgumentNullException("profileExamAreaProvider"); }
            if (existingAttemptProvider == null) { throw new ArgumentNullException("existingAttemptProvider"); }
            if (nativeDbConnection == null) { throw new ArgumentNullException("nativeDbConnection"); }
            if (flattenedProfileResultRepository == null) { throw new ArgumentNullException("flattenedProfileResultRepository"); }
            if (disconnectedCourseByTagRepository == null) { throw new ArgumentNullException("disconnectedCourseByTagRepository"); }

            _repoFactory = repoFactory;
            _uowFactory = uowFactory;
            _sessionManager = sessionManager;
            _courseRepository = courseRepository;
            _shuffler = shuffler;
            _materialCodesWithExamAreasProvider = materialCodesWithExamAreasProvider;
            _profileExamAreaProvider = profileExamAreaProvider;
            _existingAttemptProvider = existingAttemptProvider;
            _facadeRepository = facadeRepository;
            _nativeDbConnection = nativeDbConnection;
            _flattenedProfileResultRepository = flattenedProfileResultRepository;
            _disconnectedCourseByTagRepository = disconnectedCourseByTagRepository;

            // Each schema repository passed below is a fresh instance over the single injected
            // native connection. appointmentGroupRepository is used only here, by the employee
            // factory.
            _cachedEmployeeFactory = new CachedEmployeeFactory(repoFactory, appointmentGroupRepository,
                new OptimisticLockDisconnectedCachedCompanySchemaRepository(nativeDbConnection),
                new OptimisticLockDisconnectedCachedPlacementSchemaRepository(nativeDbConnection));
            _cachedTopicFactory = new CachedTopicFactory(repoFactory, new OptimisticLockDisconnectedCachedTopicSchemaRepository(nativeDbConnection));
            // The question factory receives the topic factory instance already created above, so
            // questions and topics go through the same topic cache.
            _cachedQuestionFactory = new CachedQuestionFactory(repoFactory, _cachedTopicFactory,
                new OptimisticLockDisconnectedCachedImageSchemaRepository(nativeDbConnection),
                new OptimisticLockDisconnectedCachedQuestionSchemaRepository(nativeDbConnection),
                new OptimisticLockDisconnectedCachedAnswerSchemaRepository(nativeDbConnection));
            _cachedCourseFactory = new CachedCourseFactory(repoFactory, facadeRepository, new OptimisticLockDisconnectedCachedCourseSchemaRepository(nativeDbConnection));
            _cachedGroupFactory = new CachedGroupFactory(repoFactory);
            _cachedTicketFactory = new CachedTicketFactory(repoFactory, new OptimisticLockDisconnectedCachedTicketSchemaRepository(nativeDbConnection));
            _cachedResponsibleFactory = new CachedExamResponsibleFactory(repoFactory, new OptimisticLockDisconnectedCachedExamResponsibleSchemaRepository(nativeDbConnection));
            _cachedSiteFactory = new CachedSiteFactory(repoFactory);
        }

        /// <summary>
        /// Copies configuration and exam settings onto attempt.Settings. It returns early with
        /// nothing copied when examSettings is null, which happens when neither a matched profile
        /// nor the group has settings. Questionnaire attempts never allow navigation. Questionnaire
        /// and Example attempts always get unlimited time whatever the settings say. Proctoring
        /// fields are copied only for Exam and PreliminaryExam attempts.
        /// </summary>
        private static void SetAttemptSettings(AttemptSchema attempt, CalvanexConfiguration cfg, ExamSettings examSettings,
            ProfilesSettings profileSettings)
        {
            if (examSettings == null)
            {
                return;
            }

            attempt.Settings.RegistrationType = (RegistrationType)cfg.RegistrationType;
            attempt.Settings.LoginType = cfg.LoginType;
            attempt.Settings.AllowNavigateQuestions = attempt.AttemptType != AttemptType.Questionnaire && examSettings.AllowNavigateQuestions;
            attempt.Settings.ShuffleAnswers = examSettings.RandomAnswersOrder;
            attempt.Settings.TimeLimit = examSettings.ExamTimeLimit;
            if (attempt.AttemptType == AttemptType.Questionnaire || attempt.AttemptType == AttemptType.Example)
            {
                attempt.Settings.TimeMode = ExamTimeLimit.Unlimited;
            }
            else
            {
                // The settings enum is mapped value by value to the attempt's own ExamTimeLimit. A
                // value with no case here throws NotSupportedException, so a new mode added to the
                // settings enum must also be added here.
                switch (examSettings.ExamTimeRestriction)
                {
                    case LearningCenter.NotPersisted.ExamTimeLimit.Unlimited:
                        attempt.Settings.TimeMode = ExamTimeLimit.Unlimited;
                        break;
                    case LearningCenter.NotPersisted.ExamTimeLimit.FixedTime:
                        attempt.Settings.TimeMode = ExamTimeLimit.FixedTime;
                        break;
                    case LearningCenter.NotPersisted.ExamTimeLimit.QuestionTime:
                        attempt.Settings.TimeMode = ExamTimeLimit.QuestionTime;
                        break;
                    default:
                        throw new NotSupportedException(examSettings.ExamTimeRestriction + " exam time limit mode not supported");
                }
                if (attempt.AttemptType == AttemptType.Exam || attempt.AttemptType == AttemptType.PreliminaryExam)
                {
                    // Proctoring is on only when the exam settings ask for it and the global
                    // AllowProctoring switch is set. Turning off either one disables it.
                    attempt.Settings.EnableProctoring = examSettings.EnableProctoring && Settings.Default.AllowProctoring;
                    attempt.Settings.ProctoringResultApiUrl = examSettings.ProctoringResultApiUrl;
                    attempt.Settings.ProctoringSystemUrl = examSettings.ProctoringSystemUrl;
                    attempt.Settings.ProctoringTags = examSettings.ProctoringTags;
                    attempt.Settings.ProctoringTemplate = examSettings.ProctoringTemplate;
                    attempt.Settings.ExamPhotoFixation = examSettings.ExamPhotoFixation;
                    // profileSettings is never null here because FetchExamSettingsBy always
                    // creates it. Profiles are finished on the proctoring result only when
                    // proctoring was actually enabled just above.
                    attempt.Settings.FinishProfilesAfterProctoringResultReceived = 
                        attempt.Settings.EnableProctoring == true && profileSettings.FinishProfilesAfterProctoringResultReceived;
                }
            }

        }

        /// <summary>
        /// Builds the attempt fields shared by every attempt kind: cached employee, group and
        /// course, the id, the start time, the settings and the site. With an event the id and
        /// start time come from the event so a recorded attempt is rebuilt as it was; without one
        /// they come from Guid.NewGuid and DateTime.Now. Question tasks are not added here.
        /// </summary>
        private TAttempt CreateAttemptBase<TAttempt>(CalvanexConfiguration cfg, Employee concreteEmployee,
            CachedCourseSchema cachedCourse, AddAttemptEvent addAttemptEvent = null) where TAttempt : AttemptSchema, new()
        {
            CachedEmployeeSchema cachedEmployee = _cachedEmployeeFactory.GetOrCreateCachedEmployee(concreteEmployee);

            CachedGroupSchema cachedGroup;
            var groupId = cfg.DefaultLmsGroup;
            // Only when replaying an event, and only if the employee's group is not the configured
            // default LMS group, the attempt is moved to the default group.
            if (addAttemptEvent != null && groupId != concreteEmployee.Group.Id)
            {
                var group = _repoFactory.CreateFor<Group, int>().GetById(cfg.DefaultLmsGroup);

                cachedGroup = _cachedGroupFactory.GetOrCreateCachedGroup(group);

                // This reassigns the loaded employee's Group. Because FetchExamSettingsBy runs
                // afterwards and reads employee.Group, the exam settings then come from the
                // default group's profiles. The cached employee was taken earlier, before this
                // change.
                concreteEmployee.Group = group;
            }
            else
            {
                cachedGroup = _cachedGroupFactory.GetOrCreateCachedGroup(concreteEmployee.Group);
            }

            var attempt = new TAttempt
            {
                Id = addAttemptEvent?.Id ?? Guid.NewGuid(),

                EmployeeMapped = cachedEmployee,
                GroupMapped = cachedGroup,
                TestMapped = cachedCourse,

                StartTime = addAttemptEvent?.CreatedBy ?? DateTime.Now,

                ConcreteEmployeeId = concreteEmployee.Id
            };

            // Settings are resolved by the cached course's UniqueId, so this material id must
            // match the MaterialId values on profile courses.
            var examSettingsContainer = FetchExamSettingsBy(concreteEmployee, cachedCourse.UniqueId);
            var examSettings = examSettingsContainer.examSettings;
            var profileSettings = examSettingsContainer.profileSettings;

            SetAttemptSettings(attempt, cfg, examSettings, profileSettings);

            // The site is always the current node's site, not one derived from the employee or the
            // event.
            attempt.SiteMapped = _cachedSiteFactory.GetOrCreateCurrentNodeSite();

            return attempt;
        }

        /// <summary>
        /// Gets or creates cached questions in ascending Id order, so their creation order does not
        /// depend on the shuffle. It then adds tasks in the order of the given list. The dictionary
        /// lookup relies on a cached question's UniqueId equalling the CourseQuestion Id. A
        /// duplicate question in the list makes ToDictionary throw.
        /// </summary>
        private void PopulateQuestionTasks(AttemptSchema attempt, CachedCourseSchema cachedCourse, ICollection<CourseQuestion> questions)
        {
            var cachedQuestionRepo = _repoFactory.CreateFor<CachedQuestionSchema, int>();

            var cachedQuestions = questions
                .OrderBy(q => q.Id)
                .Select(q => _cachedQuestionFactory.GetOrCreateCachedQuestion(cachedQuestionRepo, cachedCourse, q))
                .ToDictionary(q => q.UniqueId);

            var orderedQuestions = questions
                .Select(q => cachedQuestions[q.Id])
                .ToList();

            // Orders are 1-based and TasksCount ends equal to the number of tasks. For example,
            // three questions give orders 1, 2 and 3 and a count of 3, while an empty list adds no
            // tasks and sets the count to 0.
            int order = 0;
            foreach (var question in orderedQuestions)
            {
                var task = new AttemptQuestionTaskSchema
                {
                    Order = ++order,
                    QuestionMapped = question,
                    AttemptMapped = attempt
                };

                attempt.TasksMapped.Add(task);
            }
            attempt.TasksCount = order;
        }

        /// <summary>
        /// Shared by exam, preliminary exam and training exam attempts. It needs a non-null facade
        /// because the ticket and, for real courses, the questions come from it.
        /// </summary>
        private TAttempt CreateExamAttemptBase<TAttempt>(CalvanexConfiguration cfg, Employee concreteEmployee,
            Calvanex.Domain.Catalogue.Entities.Course concreteCourse, ICourseFacade facade, AddAttemptEvent addAttemptEvent = null) where TAttempt : PrepareExamAttemptSchema, new()
        {
            var cachedCourse = _cachedCourseFactory.GetOrCreateCachedCourse(concreteCourse, facade);

            var attempt = CreateAttemptBase<TAttempt>(cfg, concreteEmployee, cachedCourse, addAttemptEvent);

            // With an event, the ticket is the facade ticket whose Number matches the recorded
            // one; First throws InvalidOperationException if none matches. Without an event the
            // shuffler picks a ticket.
            var courseTicket = addAttemptEvent != null
                ? facade.Tickets.First(e => e.Number == addAttemptEvent.TicketNumber)
                : _shuffler.RandomTicket(facade);

            var cachedTicket = _cachedTicketFactory.GetOrCreateCachedTicket(courseTicket);
            attempt.TicketMapped = cachedTicket;

            IEnumerable<CourseQuestion> questions;
            // Courses generated from a tag draw questions across profile paths, sized by the
            // ticket's question count. Every other course takes the questions of the ticket
            // itself.
            if (concreteCourse.CourseSource == CourseSource.GeneratedFromTag)
            {
                questions = GetQuestionsForAttemptByVirtualCourse(concreteEmployee, concreteCourse, cachedTicket);
            }
            else
            {
                // A null IsQuestionnaire on the cached course is treated as not a questionnaire.
                questions = GetQuestionsForAttemptByRealCourse(concreteCourse, facade, concreteEmployee, cachedTicket,
                    courseTicket, addAttemptEvent, cachedCourse.IsQuestionnaire ?? false);
            }

            PopulateQuestionTasks(attempt, cachedCourse, questions.ToList());

            return attempt;
        }

        /// <summary>
        /// Collects the employee's flattened profile results up to today, then asks for the tag's
        /// paths limited to those profiles' ids. A course with no TagId is queried with tag 0. When
        /// no path is found the list is empty, so the attempt gets zero tasks.
        /// </summary>
        private IEnumerable<CourseQuestion> GetQuestionsForAttemptByVirtualCourse(Employee concreteEmployee, Calvanex.Domain.Catalogue.Entities.Course concreteCourse, CachedTicketSchema cachedTicket)
        {
            var concreteGroup = GetConcreteGroup(concreteEmployee.Group.Id);

            // The employee's group is loaded again by id so the service receives a group entity
            // together with the employee.
            List<MonitoringFlattenedProfileResult> profileResults = ProfileResultsByDatesForEmployeeService.GetProfileResults(
                new PersonalPartitionFilter
                {
                    EmployeeId = concreteEmployee.Id
                }, null, DateTime.Today, concreteEmployee, concreteGroup, _flattenedProfileResultRepository).ToList();

            var profileIds = profileResults.Select(pr => pr.ProfileId).ToList();

            var pathes = _disconnectedCourseByTagRepository.GetAllPaths(concreteCourse.TagId ?? 0, profileIds);

            return pathes.Any()
                ? VirtualCourseQuestionProvider.GetQuestions(cachedTicket.QuestionsCount, pathes, _facadeRepository)
                : new List<CourseQuestion>();
        }

        /// <summary>
        /// With an event, it returns the recorded question ids in their recorded order. Without
        /// one, it returns a seeded shuffle of the ticket's questions.
        /// </summary>
        private IEnumerable<CourseQuestion> GetQuestionsForAttemptByRealCourse(Calvanex.Domain.Catalogue.Entities.Course concreteCourse,
            ICourseFacade facade, Employee concreteEmployee, CachedTicketSchema cachedTicket,
            CourseTicket courseTicket,
            AddAttemptEvent addAttemptEvent, bool isQuestionnaire)
        {
            IEnumerable<CourseQuestion> questions;
            if (addAttemptEvent != null)
            {
                // Every facade question is indexed by Id; Dictionary.Add throws if the facade
                // holds two questions with the same Id.
                var questionSet = new Dictionary<Guid, CourseQuestion>();
                foreach (var question in facade.Questions)
                {
                    questionSet.Add(question.Id, question);
                }

                // Recorded ids that no longer exist in the facade are skipped, so a replayed
                // attempt can have fewer tasks than were recorded.
                questions = from id in addAttemptEvent.TicketQuestions
                            select (questionSet.ContainsKey(id) ? questionSet[id] : null) into question
                            where question != null
                            select question;
            }
            else
            {
                // The seed XORs the course id, the employee id's hash and the ticket number, so
                // the same employee, course and ticket always give the shuffler the same seed. For
                // example, course 5, hash 3 and ticket 6 give 5^3=6, then 6^6=0.
                var seed = concreteCourse.Id ^ concreteEmployee.Id.GetHashCode() ^ cachedTicket.Number;
                questions = _shuffler.ShuffleQuestions(courseTicket, seed, isQuestionnaire);
            }

            return questions;
        }

        /// <summary>
        /// A training exam is built without an event, so its ticket is always chosen by the
        /// shuffler.
        /// </summary>
        protected virtual PrepareExamAttemptSchema CreatePrepareExamAttempt(CalvanexConfiguration cfg, Employee concreteEmployee,
            Calvanex.Domain.Catalogue.Entities.Course concreteCourse, ICourseFacade facade)
        {
            return CreateExamAttemptBase<PrepareExamAttemptSchema>(cfg, concreteEmployee, concreteCourse, facade);
        }

        /// <summary>
        /// No facade is loaded and no question tasks are added. The attempt carries only the two
        /// percentages given by the caller.
        /// </summary>
        protected virtual PrepareOnCourseAttemptSchema CreatePrepareOnCourseAttempt(CalvanexConfiguration cfg, Employee concreteEmployee,
            Calvanex.Domain.Catalogue.Entities.Course concreteCourse, double questionsFromTopicPercent, double mistakesPercent)
        {
            var cachedCourse = _cachedCourseFactory.GetOrCreateCachedCourse(concreteCourse, (ICourseFacade)null);

            var attempt = CreateAttemptBase<PrepareOnCourseAttemptSchema>(cfg, concreteEmployee, cachedCourse);

            attempt.QuestionsFromTopicPercent = questionsFromTopicPercent;
            attempt.AllowedMistakesPercent = mistakesPercent;

            return attempt;
        }

        /// <summary>
        /// The topic is checked first, so a missing topic throws before any cached course, attempt
        /// or topic row is created.
        /// </summary>
        protected virtual PrepareOnTopicAttemptSchema CreatePrepareOnTopicAttempt(CalvanexConfiguration cfg, Employee concreteEmployee,
            Calvanex.Domain.Catalogue.Entities.Course concreteCourse, ICourseFacade facade, Guid topicId)
        {
            var courseTopic = facade.Topics.GetById(topicId);
            if (courseTopic == null)
            {
                throw new InvalidOperationException($"Topic #{topicId} wasn't found");
            }

            var cachedTopicSchemas = _repoFactory.CreateFor<CachedTopicSchema, int>();

            var cachedCourse = _cachedCourseFactory.GetOrCreateCachedCourse(concreteCourse, facade);

            var attempt = CreateAttemptBase<PrepareOnTopicAttemptSchema>(cfg, concreteEmployee, cachedCourse);

            var cachedTopic = _cachedTopicFactory.GetOrCreateCachedTopic(cachedTopicSchemas, courseTopic, cachedCourse);
            attempt.TopicMapped = cachedTopic;

            // The seed mixes the topic id's hash instead of a ticket number, so each employee,
            // course and topic combination yields a repeatable seed.
            var seed = concreteCourse.Id ^ concreteEmployee.Id.GetHashCode() ^ topicId.GetHashCode();
            var questions = _shuffler.ShuffleQuestions(courseTopic, seed);

            PopulateQuestionTasks(attempt, cachedCourse, questions.ToList());

            return attempt;
        }

        /// <summary>
        /// Resolves a course by material branch id and throws InvalidOperationException when none
        /// exists, so callers never receive null.
        /// </summary>
        private Calvanex.Domain.Catalogue.Entities.Course GetCourse(int materialBranchId)
        {
            var concreteCourse = _courseRepository.GetByBranchId(materialBranchId);

            if (concreteCourse == null)
            {
                throw new InvalidOperationException(
                    $"No course of branch #{materialBranchId} found");
            }

            return concreteCourse;
        }

        /// <summary>
        /// The group is fetched eagerly because the attempt builders read Group, its profiles and
        /// DurationOfExam. An unknown id throws InvalidOperationException.
        /// </summary>
        private Employee GetConcreteEmployee(Guid employeeId)
        {
            Employee concreteEmployee =
                _repoFactory.CreateFor<Employee, Guid>()
                    .Fetch(x => x.Group)
                    .FirstOrDefault(x => x.Id == employeeId);

            if (concreteEmployee == null)
            {
                throw new InvalidOperationException("Employee #" + employeeId +
                                                    " wasn't found");
            }

            return concreteEmployee;
        }

        private Group GetConcreteGroup(int id)
        {
            return _repoFactory.CreateFor<Group, int>().GetById(id);
        }

        /// <summary>
        /// Returns the existing preliminary attempt found by the provider within the group's
        /// DurationOfExam. Otherwise it builds a new one without an event. Save receives isNew, so
        /// a new attempt and a reused one are saved differently.
        /// </summary>
        public ExamAttempt CreatePreliminaryExam(Guid employeeId, int materialBranchId, Guid workplaceToken)
        {
            var concreteCourse = GetCourse(materialBranchId);

            var repo = _repoFactory.CreateFor<PreliminaryExamAttemptSchema, Guid>();
           
            Employee concreteEmployee = GetConcreteEmployee(employeeId);

            var attempt = _existingAttemptProvider.GetExistingPreliminaryExamAttempt(
                employeeId, concreteCourse.MaterialId, concreteEmployee.Group.DurationOfExam);

            bool isNew = attempt == null;
            if (isNew)
            {
                // Only the id is passed, so CreateExamAttempt loads the employee again.
                attempt = CreateExamAttempt<PreliminaryExamAttemptSchema>(concreteEmployee.Id,
                    concreteCourse, null);
            }
            
            repo.Save(attempt, isNew);

            return new ExamAttemptWrapepr(attempt);
        }

        /// <summary>
        /// Rebuilds an attempt from a recorded event without saving it. Any attempt type other than
        /// Exam is built as a preliminary exam attempt.
        /// </summary>
        public AttemptSchema CreateAttempt(AddAttemptEvent addAttemptEvent)
        {
            var concreteCourse = _courseRepository.GetByUniqueId(addAttemptEvent.MaterialId);

            if (addAttemptEvent.AttemptType != Events.AttemptType.Exam)
            {
                return CreateExamAttempt<PreliminaryExamAttemptSchema>(addAttemptEvent.EmployeeId, concreteCourse, addAttemptEvent);
            }

            return CreateExamAttempt<ExamAttemptSchema>(addAttemptEvent.EmployeeId, concreteCourse, addAttemptEvent);
        }

        /// <summary>
        /// Reuses an exam attempt the provider finds within the group's DurationOfExam. Only a new
        /// attempt is subject to the preliminary-exam check, the knowledge control reason and the
        /// briefing override; an existing attempt is saved and returned unchanged.
        /// </summary>
        public ExamAttempt CreateExam(Guid employeeId, int materialBranchId, Guid workplaceToken,
            bool isPreliminaryScormExamPassed, bool isUnscheduled, bool isBriefingIntegration)
        {
            var concreteCourse = GetCourse(materialBranchId);
            var repo = _repoFactory.CreateFor<ExamAttemptSchema, Guid>();
            Employee concreteEmployee = GetConcreteEmployee(employeeId);
            var attempt = _existingAttemptProvider.GetExistingExamAttempt(
                employeeId, concreteCourse.MaterialId, concreteEmployee.Group.DurationOfExam);

            bool isNew = attempt == null;
            if (isNew)
            {
                // This looks only at profiles assigned directly to the employee, not at group,
                // company or appointment profiles, that include this material.
                var isPreliminaryExamRequired = concreteEmployee.Profiles.Where(
                    p => p.Courses.Any(pc=> pc.MaterialId == concreteCourse.MaterialId))
                        .Any(p=>p.IsPreliminaryExamRequired);

                if (!isPreliminaryScormExamPassed && isPreliminaryExamRequired)
                {
                    var preliminaryExamAttempt = _existingAttemptProvider.GetPassedRequiredExistingPreliminaryExamAttempt(
                        employeeId, concreteCourse.MaterialId, concreteEmployee.Group.DurationOfExam);

                    // A passed preliminary attempt must exist and be finished. Otherwise a plain
                    // Exception with the localized message stops the creation, and nothing is
                    // saved.
                    if(preliminaryExamAttempt == null || !preliminaryExamAttempt.IsFinished)
                    {
                        throw new Exception(Calvanex.I18N.Domain.ExamSettings.PreliminaryExamRequired);
                    }
                }

                attempt = CreateExamAttempt<ExamAttemptSchema>(concreteEmployee.Id, concreteCourse, null);

                if (concreteEmployee.AutoKnowledgeControlReason)
                {
                    // An unscheduled exam is always Unscheduled. Otherwise it is Changed if the
                    // employee already has a finished result for the course code, and
                    // FirstAdmission if not.
                    attempt.KnowledgeControlReason = isUnscheduled
                        ? KnowledgeControlReason.Unscheduled
                        : CheckIfCourseAlreadyBeenTaken(concreteEmployee.Id, concreteCourse.CodeWithoutVersion)
                            ? KnowledgeControlReason.Changed
                            : KnowledgeControlReason.FirstAdmission;
                }

                if (isBriefingIntegration)
                {
                    // This runs after CreateAttemptBase has copied the settings, so briefing
                    // integration overrides any photo fixation value taken from the profile.
                    attempt.Settings.ExamPhotoFixation = false;
                }
            }

            repo.Save(attempt, isNew);

            return new ExamAttemptWrapepr(attempt);
        }

        /// <summary>
        /// Runs a count query over flattened results. It matches when the material full name
        /// contains the code as a substring, so a code "AB1" also matches a name containing "AB12".
        /// </summary>
        public bool CheckIfCourseAlreadyBeenTaken(Guid employeeId, string code)
        {
            return _repoFactory.CreateFor<FlattenedResult, Guid>()
                .Where(x => x.EmployeeId == employeeId)
                .Where(x => x.MaterialFullName.Contains(code))
                .Where(x => x.IsFinished)
                .Select(x => x.Id)
                .Count() > 0;
        }

        /// <summary>
        /// The facade is loaded before the unit of work opens. The attempt is always saved as new,
        /// and the unit of work is committed before the wrapper is returned.
        /// </summary>
        public PrepareExamAttempt CreateTrainingExam(Guid employeeId, int materialBranchId)
        {
            var concreteCourse = GetCourse(materialBranchId);

            var facade = _cachedCourseFactory.LoadFacade(concreteCourse);

            var repo = _repoFactory.CreateFor<PrepareExamAttemptSchema, Guid>();

            using (var unitOfWork = _uowFactory.Create())
            {
                // Configuration is read through the session manager inside the unit of work for
                // each call.
                var cfg = Config.Get<CalvanexConfiguration>(_sessionManager);

                Employee concreteEmployee = GetConcreteEmployee(employeeId);

                var attempt = CreatePrepareExamAttempt(cfg, concreteEmployee, concreteCourse, facade);

                repo.Save(attempt, true);

                unitOfWork.Commit();

                return new PrepareExamAttemptWrapepr(attempt);
            }
        }

        /// <summary>
        /// Unlike the other creators, this one loads no facade, because the course attempt is
        /// created without tickets or questions.
        /// </summary>
        public PrepareOnCourseAttempt CreateExpressTestOnCourse(Guid employeeId, int materialBranchId,
            double questionsFromTopicPercent, double mistakesPercent)
        {
            var concreteCourse = GetCourse(materialBranchId);

            var repo = _repoFactory.CreateFor<PrepareOnCourseAttemptSchema, Guid>();

            using (var unitOfWork = _uowFactory.Create())
            {
                var cfg = Config.Get<CalvanexConfiguration>(_sessionManager);

                Employee concreteEmployee = GetConcreteEmployee(employeeId);

                var attempt = CreatePrepareOnCourseAttempt(cfg, concreteEmployee, concreteCourse,
                    questionsFromTopicPercent, mistakesPercent);

                repo.Save(attempt, true);

                unitOfWork.Commit();

                return new PrepareOnCourseAttemptWrapper(attempt);
            }
        }

        public PrepareOnTopicAttempt CreateExpressTestOnTopic(Guid employeeId, int materialBranchId, Guid topicId)
        {
            var concreteCourse = GetCourse(materialBranchId);

            var facade = _cachedCourseFactory.LoadFacade(concreteCourse);

            var repo = _repoFactory.CreateFor<PrepareOnTopicAttemptSchema, Guid>();

            using (var unitOfWork = _uowFactory.Create())
            {
                var cfg = Config.Get<CalvanexConfiguration>(_sessionManager);

                Employee concreteEmployee = GetConcreteEmployee(employeeId);

                var attempt = CreatePrepareOnTopicAttempt(cfg, concreteEmployee, concreteCourse, facade, topicId);

                repo.Save(attempt, true);

                unitOfWork.Commit();

                return new PrepareOnTopicAttemptWrapper(attempt);
            }
        }

        /// <summary>
        /// Holds flags gathered across all matched profiles, separate from the ExamSettings taken
        /// from a single profile.
        /// </summary>
        private class ProfilesSettings
        {
            public bool FinishProfilesAfterProctoringResultReceived { get; set; }
        }

        /// <summary>
        /// Merges the profiles of the group, the employee, the company (none when Company is null)
        /// and every appointment, with Union dropping duplicates. It keeps those that include the
        /// material and orders them by Name. The first with ExamSettings wins, so of "Alpha"
        /// without settings and "Beta" with them, Beta is used. With none, the group's ExamSettings
        /// is returned, which may be null.
        /// </summary>
        private static (ExamSettings examSettings, ProfilesSettings profileSettings) FetchExamSettingsBy(
            Employee employee, Guid materialId)
        {
            var profiles = employee.Group.Profiles.Union(employee.Profiles.Union(
                    employee.Company?.Profiles ?? new List<Profile>()).Union(
                    employee.Appointments.SelectMany(a => a.Profiles)))
                .Where(p =>
                    p.Courses.Any(x => x.MaterialId == materialId))
                .OrderBy(p => p.Name)
                .ToList();

            var profile = profiles.FirstOrDefault(p => p.ExamSettings != null);

            // This flag is true if any matched profile sets it, not only the one whose settings
            // were chosen.
            var profilesSettings = new ProfilesSettings
            {
                FinishProfilesAfterProctoringResultReceived = profiles.Any(
                    p => p.FinishProfilesAfterProctoringResultReceived)
            };

            return (profile != null ? profile.ExamSettings : employee.Group.ExamSettings, profilesSettings);

        }

        /// <summary>
        /// Loads the course facade, the configuration and the employee, and builds an exam attempt
        /// (with an event, the recorded ticket and questions). The attempt is returned unsaved.
        /// </summary>
        private TAttempt CreateExamAttempt<TAttempt>(Guid employeeId,
            Calvanex.Domain.Catalogue.Entities.Course concreteCourse, AddAttemptEvent addAttemptEvent) where TAttempt : PrepareExamAttemptSchema, new()
        {
            var facade = _cachedCourseFactory.LoadFacade(concreteCourse);

            // The configuration is fetched here for each call, so event replays and exam creation
            // read the current values.
            var cfg = Config.Get<CalvanexConfiguration>(_sessionManager);

            // The employee is always reloaded by id with its group fetched, even when the caller
            // already loaded it.
            Employee concreteEmployee = GetConcreteEmployee(employeeId);

            return CreateExamAttemptBase<TAttempt>(cfg, concreteEmployee, concreteCourse, facade, addAttemptEvent);
        }
    }
}
