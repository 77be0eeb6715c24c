/*
 * Runs exam attempts end to end against the database held by ExamDatabase. CreateAttempt saves a
 * course with one topic, two single-choice questions, a cached ticket number 3 and an attempt
 * whose task order puts the second question first. Answer, Finalize and Read each open their own
 * unit of work; the writing helpers commit and then call _database.Release. _first and _second are
 * set by CreateAttempt and used by the later helpers, so CreateAttempt must run first, and calling
 * it again points them at the new course's questions. Other tests cover ticket caching, refusal of
 * unknown or finished attempts, bulk task reads and sync conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Stubs;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Logic.Converters.Attempts;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Xunit;
using CourseAnswerType = Calvanex.Domain.Common.Questions.CourseAnswerType;
using Sync = Calvanex.Service.Contract.SyncService.Attempts;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// An exam attempt on a course of one topic with two single-choice questions (one right answer
    /// each), on ticket No. 3, as the exam's classes keep it: saved with its tasks, answered through
    /// the answer writer, finalized and assessed, read back from the database.
    /// </summary>
    public class AttemptTests : IDisposable
    {
        /// <summary>
        /// A new database holder for each test instance, disposed in Dispose.
        /// </summary>
        private readonly ExamDatabase _database = new ExamDatabase();

        /// <summary>
        /// The questions of the most recent CreateAttempt call; they stay null until it runs.
        /// </summary>
        private CachedQuestionSchema _first;
        private CachedQuestionSchema _second;

        public void Dispose()
        {
            _database.Dispose();
        }

        /// <summary>
        /// Builds three answers numbered 1 to 3, and only the one at rightNumber is correct. For
        /// example, rightNumber 2 makes answer 2 correct and answers 1 and 3 wrong. Each answer
        /// points back to its question.
        /// </summary>
        private CachedQuestionSchema Question(CachedTopicSchema topic, string text, int rightNumber)
        {
            var question = new CachedQuestionSchema
            {
                UniqueId = Guid.NewGuid(),
                Text = text,
                AnswerType = CourseAnswerType.Single,
                TopicMapped = topic,
                AnswersMapped = new List<CachedAnswerSchema>()
            };
            for (int number = 1; number <= 3; number++)
            {
                question.AnswersMapped.Add(new CachedAnswerSchema
                {
                    Number = number,
                    Text = text + " answer " + number,
                    IsCorrect = number == rightNumber,
                    QuestionMapped = question
                });
            }
            return question;
        }

        /// <summary>
        /// A new factory on each call, over the current repositories and a ticket repository that
        /// goes through the session manager of _database.Sessions.
        /// </summary>
        private CachedTicketFactory TicketFactory()
        {
            return new CachedTicketFactory(_database.Repositories,
                new OptimisticLockDisconnectedCachedTicketSchemaRepository(
                    new NativeDbConnectionBasedOnExternalSessionManager(_database.Sessions.GetSessionManager())));
        }

        /// <summary>
        /// The ticket stub carries only the question ids; its question provider is empty.
        /// </summary>
        private static CourseTicket Ticket(Guid id, int number, params Guid[] questions)
        {
            return new CourseTicket(new TicketStub { Id = id, Number = number, Questions = questions.ToList() },
                new EnumerableProvider<CourseQuestion>(Enumerable.Empty<CourseQuestion>()));
        }

        /// <summary>
        /// Saves the attempt with a task for each question (in the order given); MaxErrors of the
        /// course is given.
        /// </summary>
        private Guid CreateAttempt(int maxErrors)
        {
            var repositories = _database.Repositories;
            var attemptId = Guid.NewGuid();
            using (var uow = _database.UnitsOfWork.CreateWrite())
            {
                var course = new CachedCourseSchema
                {
                    Code = "C-1", Name = "Electrical safety", FileName = Guid.NewGuid() + ".ecp", UniqueId = Guid.NewGuid(),
                    Version = 1, Checksum = "c1-checksum", MaxErrors = maxErrors, IsCommercial = true
                };
                // The course is saved before the topic and the topic before the questions, since
                // each refers to the one before.
                repositories.CreateFor<CachedCourseSchema, int>().Save(course);
                var topic = new CachedTopicSchema { UniqueId = Guid.NewGuid(), Name = "Basics", Number = 1, QuestionsCount = 2, CourseMapped = course };
                repositories.CreateFor<CachedTopicSchema, int>().Save(topic);
                // The right answer for "Voltage" is 2 and for "Current" is 1.
                _first = Question(topic, "Voltage", 2);
                _second = Question(topic, "Current", 1);
                repositories.CreateFor<CachedQuestionSchema, int>().Save(_first);
                repositories.CreateFor<CachedQuestionSchema, int>().Save(_second);

                // Caches ticket number 3 listing both questions.
                var ticket = TicketFactory().GetOrCreateCachedTicket(Ticket(Guid.NewGuid(), 3, _first.UniqueId, _second.UniqueId));

                var attempt = new ExamAttemptSchema
                {
                    Id = attemptId,
                    EmployeeMapped = new CachedEmployeeSchema { Number = "T-1", Name = "Ivan", Surname = "Petrov" },
                    GroupMapped = new CachedGroupSchema { Name = "Operators", Prefix = "OP", Description = "Substation operators", ExamPeriodBegin = DateTime.Today, ExamPeriodEnd = DateTime.Today.AddDays(30) },
                    TestMapped = course,
                    SiteMapped = new CurrentNodeSiteSchema(),
                    TicketMapped = ticket,
                    StartTime = DateTime.Now.AddMinutes(-5),
                    ConcreteEmployeeId = Guid.NewGuid(),
                    TasksCount = 2
                };
                // Order 1 is _second and order 2 is _first, the reverse of the creation order,
                // which the read-back asserts check.
                attempt.TasksMapped.Add(new AttemptQuestionTaskSchema { Order = 1, QuestionMapped = _second, AttemptMapped = attempt });
                attempt.TasksMapped.Add(new AttemptQuestionTaskSchema { Order = 2, QuestionMapped = _first, AttemptMapped = attempt });
                repositories.CreateFor<ExamAttemptSchema, Guid>().Save(attempt, true);
                // The unit of work is committed before Release, so the attempt is stored before
                // any answer is written.
                uow.Commit();
            }
            _database.Release();
            return attemptId;
        }

        /// <summary>
        /// Looks up the answer row by question id and answer number and writes it through the
        /// answer writer. It returns the writer's verdict on whether the answer is correct, after
        /// commit and Release.
        /// </summary>
        private bool Answer(Guid attemptId, CachedQuestionSchema question, int number)
        {
            using (var uow = _database.UnitsOfWork.CreateWrite())
            {
                // Single throws unless exactly one answer of the question has this number.
                var answerId = _database.Repositories.CreateFor<CachedAnswerSchema, int>()
                    .Single(a => a.QuestionMapped.UniqueId == question.UniqueId && a.Number == number).Id;
                var isCorrect = new NHibernateAttemptAnswerWriter(_database.Repositories).SetAnswers(attemptId, question.UniqueId,
                    new GivenAnswersInfo { Type = CourseAnswerType.Single, Ids = new[] { answerId } });
                uow.Commit();
                _database.Release();
                return isCorrect;
            }
        }

        private AttemptFinalizationResult<PrepareExamAttempt> Finalize(Guid attemptId)
        {
            // The finalizer takes a node repository on a new PostgreSQL connection and the default
            // assessor, which set the result and the pass mark.
            var finalizer = new NHibernatePrepareExamAttemptFinalizer(_database.Repositories,
                new OrmLiteNodeRepository(new PostgreSqlConnectionFactoryFactory().Create()), new DefaultExamAssessor());
            using (var uow = _database.UnitsOfWork.CreateWrite())
            {
                var result = finalizer.FinalizeAttempt(attemptId);
                uow.Commit();
                _database.Release();
                return result;
            }
        }

        /// <summary>
        /// Returns the entity for use after its read unit of work has closed.
        /// </summary>
        private ExamAttemptSchema Read(Guid attemptId)
        {
            using (_database.UnitsOfWork.CreateRead())
            {
                var attempt = _database.Repositories.CreateFor<ExamAttemptSchema, Guid>().GetById(attemptId);
                // Touch what the asserts read while the session is open.
                attempt.TasksMapped.Select(t => t.QuestionMapped.Text + t.GivenAnswerNumbersMapped).ToList();
                var ticketNumber = attempt.TicketMapped.Number;
                var courseName = attempt.TestMapped.Name + attempt.EmployeeMapped.Surname;
                return attempt;
            }
        }

        [Fact]
        public void Attempt_WithItsAnswers_IsSavedAnsweredAssessedAndReadBack()
        {
            var attemptId = CreateAttempt(maxErrors: 1);

            // _first's right answer is 2, so this answer is correct; _second's right answer is 1,
            // so 3 is wrong.
            Assert.True(Answer(attemptId, _first, 2));
            Assert.False(Answer(attemptId, _second, 3));
            var result = Finalize(attemptId);

            Assert.False(result.AlreadyFinalized);
            var attempt = Read(attemptId);
            Assert.True(attempt.IsFinished);
            Assert.NotNull(attempt.FinishTime);
            // One wrong answer with MaxErrors 1 gives 1 mistake, and 1 ≤ 1 still passes.
            Assert.Equal(1, attempt.MistakesCount);
            Assert.True(attempt.IsPassed);
            Assert.Equal(3, attempt.TicketMapped.Number);
            Assert.Equal(2, attempt.TicketMapped.QuestionsCount);
            Assert.Equal("Petrov", attempt.EmployeeMapped.Surname);
            Assert.Equal("Electrical safety", attempt.TestMapped.Name);
            var tasks = attempt.TasksMapped.OrderBy(t => t.Order).ToList();
            // Sorted by Order, "Current" (order 1) comes before "Voltage" (order 2).
            Assert.Equal(new[] { "Current", "Voltage" }, tasks.Select(t => t.QuestionMapped.Text));
            // Given answers are stored as answer numbers, not answer row ids.
            Assert.Equal(new[] { 3 }, tasks[0].GivenAnswerNumbers);
            Assert.False(tasks[0].IsCorrect);
            Assert.Equal(new[] { 2 }, tasks[1].GivenAnswerNumbers);
            Assert.True(tasks[1].IsCorrect);
        }

        [Fact]
        public void Result_CountsUnansweredTasksAsMistakes_AndFailsOverTheCoursesMaxErrors()
        {
            var attemptId = CreateAttempt(maxErrors: 1);

            // Only _first is answered, correctly. The unanswered _second still counts, so there is
            // 1 mistake, which passes with MaxErrors 1.
            Assert.True(Answer(attemptId, _first, 2));
            Finalize(attemptId);

            var attempt = Read(attemptId);
            Assert.Equal(1, attempt.MistakesCount);
            Assert.True(attempt.IsPassed);

            // A second course with MaxErrors 0; this call repoints _first and _second at its
            // questions.
            var strictAttemptId = CreateAttempt(maxErrors: 0);
            // Answer 1 is wrong for _first, whose right answer is 2. With _second unanswered that
            // makes 2 mistakes, over the limit of 0, so the attempt fails.
            Assert.False(Answer(strictAttemptId, _first, 1));
            Finalize(strictAttemptId);

            var strict = Read(strictAttemptId);
            Assert.Equal(2, strict.MistakesCount);
            Assert.False(strict.IsPassed);
        }

        [Fact]
        public void Ticket_OfAnAttempt_IsCachedOnce_WithItsNumberAndQuestionCount()
        {
            var ticketId = Guid.NewGuid();
            var otherTicketId = Guid.NewGuid();
            int first, again, other;
            using (var uow = _database.UnitsOfWork.CreateWrite())
            {
                var factory = TicketFactory();
                first = factory.GetOrCreateCachedTicket(Ticket(ticketId, 1, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid())).Id;
                // The same ticket id returns the same cached row even though this call lists no
                // questions.
                again = factory.GetOrCreateCachedTicket(Ticket(ticketId, 1)).Id;
                // Another ticket id gets a row of its own.
                other = factory.GetOrCreateCachedTicket(Ticket(otherTicketId, 2, Guid.NewGuid())).Id;
                uow.Commit();
            }
            _database.Release();

            Assert.Equal(first, again);
            Assert.NotEqual(first, other);
            using (_database.UnitsOfWork.CreateRead())
            {
                var tickets = _database.Repositories.CreateFor<CachedTicketSchema, int>()
                    .Where(t => t.UniqueId == ticketId || t.UniqueId == otherTicketId).OrderBy(t => t.Number).ToList();
                Assert.Equal(new[] { 1, 2 }, tickets.Select(t => t.Number));
                // The first ticket keeps the 3 questions of its first call; the other ticket has
                // 1.
                Assert.Equal(new[] { 3, 1 }, tickets.Select(t => t.QuestionsCount));
            }
        }

        [Fact]
        public void Answers_AndFinalization_RefuseAnUnknownAttempt_AndAnswersAFinishedOne()
        {
            var unknown = Guid.NewGuid();
            var attemptId = CreateAttempt(maxErrors: 1);

            using (_database.UnitsOfWork.CreateWrite())
            {
                var writer = new NHibernateAttemptAnswerWriter(_database.Repositories);
                // An unknown attempt id is refused by the writer with AttemptNotFoundException.
                Assert.Throws<AttemptNotFoundException>(() => writer.SetAnswers(unknown, _first.UniqueId, new GivenAnswersInfo { Type = CourseAnswerType.Single }));
            }
            _database.Release();
            // The finalizer refuses the unknown id the same way; Release follows each refused
            // call.
            Assert.Throws<AttemptNotFoundException>(() => Finalize(unknown));
            _database.Release();

            Finalize(attemptId);
            // Once the attempt is finalized, a new answer throws AttemptFinishedException.
            Assert.Throws<AttemptFinishedException>(() => Answer(attemptId, _first, 2));
            _database.Release();
            // Finalizing again does not throw; it reports AlreadyFinalized.
            Assert.True(Finalize(attemptId).AlreadyFinalized);
        }

        [Fact]
        public void Tasks_ReadInBulk_ShareTheirAttempt_AndAQuestionWithoutImageHasNone()
        {
            var attemptId = CreateAttempt(maxErrors: 1);

            // Reads the tasks in bulk through a native connection on the session manager rather
            // than through the repositories.
            var tasks = new DisconnectedAttemptQuestionTasksRepository(
                    new NativeDbConnectionBasedOnExternalSessionManager(_database.Sessions.GetSessionManager()))
                .GetAll(new[] { attemptId }).OrderBy(t => t.Order).ToList();

            Assert.Equal(2, tasks.Count);
            Assert.Equal(attemptId, tasks[0].AttemptMapped.Id);
            // Both tasks hold the very same attempt object, not two copies.
            Assert.Same(tasks[0].AttemptMapped, tasks[1].AttemptMapped);
            Assert.Equal(new[] { "Current", "Voltage" }, tasks.Select(t => t.QuestionMapped.Text));
            // The questions were saved without a main image, so none is read back.
            Assert.All(tasks, t => Assert.Null(t.QuestionMapped.QuestionMainImg));
            Assert.Equal("C-1", tasks[0].QuestionMapped.TopicMapped.CourseMapped.Code);
        }

        [Fact]
        public void Received_Question_OfANewCourseVersion_GoesToATopicOfThatVersion()
        {
            // Creates a version-1 course; the sync course below has the same UniqueId with version
            // 2 and a new checksum.
            CreateAttempt(maxErrors: 1);
            var topic = _first.TopicMapped;
            var course = new Sync.Course { UniqueId = topic.CourseMapped.UniqueId, Version = 2, Checksum = "c2-checksum", FileName = topic.CourseMapped.FileName, Code = "C-1", Name = "Electrical safety" };

            using (_database.UnitsOfWork.CreateRead())
            using (new BatchAttemptsConverter(_database.Repositories, new ForeignNodeSiteSchema()))
            {
                var question = new QuestionConverter(_database.Repositories).Convert(new Sync.QuestionTask
                {
                    Question = new Sync.Question { UniqueId = _first.UniqueId, Text = "Voltage", Answers = new List<Sync.Answer>(), Topic = new Sync.Topic { UniqueId = topic.UniqueId, Name = topic.Name, Course = course } }
                });
                // The converted question's topic belongs to the version-2 course, not to the
                // stored version-1 topic.
                Assert.Equal(2, question.TopicMapped.CourseMapped.Version);
            }
        }
    }
}
