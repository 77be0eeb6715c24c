/*
 * Writes encrypted course and normative packages with EcpCoursePackageWriter into a temp folder,
 * then reads them back through the loader, reader and facades. It also runs the course service
 * that deletes tickets in place or generates them into a new package. WriteCourse builds one
 * course with two topics of three and two questions and a single ticket taking one question of
 * each. WriteNormative builds a heading, one child item and a question with an image link. One
 * CryptoService from a fixed distribution id writes and reads every package, and the cipher test
 * shows a different id cannot read them. The remaining tests call the ticket generators, the
 * length-prefixed stream copy, catalogue creation and a randomized provider directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Aggregation;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Generators.Trainings;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Courses.Stubs;
using Calvanex.Domain.Catalogue;
using Xunit;

namespace CoursesTests
{
    using CourseSource = Calvanex.Courses.CourseSource;
    using EcpCourseService = Calvanex.Courses.Generation.Generators.Course.EcpCourseService;

    /// <summary>
    /// Course packages (.ecp) written by 091's writer and read back by its loader and facade, and
    /// tickets generated into a new package by 034's course service, as the course manager runs it.
    /// </summary>
    public class CoursePackageTests : IDisposable
    {
        // The cipher of a package comes from a distribution id; these tests use an id of their own.
        private static readonly byte[] DistributionId = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 };

        private readonly string _dir;
        /// <summary>
        /// The same crypto service writes and reads every package of a test instance, so its
        /// packages stay readable across the instance's calls.
        /// </summary>
        private readonly ICryptoService _crypto = new CryptoService(DistributionId);

        private readonly Guid _courseId = Guid.NewGuid();
        private readonly Guid _topicA = Guid.NewGuid();
        private readonly Guid _topicB = Guid.NewGuid();
        /// <summary>
        /// Topic A gets three question ids and topic B two, which gives the five questions the
        /// tests count.
        /// </summary>
        private readonly List<Guid> _questionsA = Enumerable.Range(0, 3).Select(i => Guid.NewGuid()).ToList();
        private readonly List<Guid> _questionsB = Enumerable.Range(0, 2).Select(i => Guid.NewGuid()).ToList();
        private readonly Guid _ticket = Guid.NewGuid();

        public CoursePackageTests()
        {
            // The platform's root is fixed at its first use: the installation's, whichever class runs first.
            Installation.Ensure();
            _dir = Path.Combine(Path.GetTempPath(), "calvanex-courses-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private string WriteCourse(string name)
        {
            var path = Path.Combine(_dir, name + ".ecp");
            // The writer is disposed at the end of the using block before the package is read
            // back.
            using (var writer = new EcpCoursePackageWriter(path, _crypto, true))
            {
                var info = new CourseInfo(_courseId, 1, DateTime.Now, "C-1", "Fire safety", CourseSource.Commercial, CourseType.Course,
                    new[] { new CourseAreaReference(CourseArea.PersonalUploadedExamArea, null, 1) }, false);
                // The course info goes first into the Course partition. The writer test below
                // shows the Tickets partition cannot be written before the Course partition.
                writer.WriteObject(PackagePartitionType.Course, "/.info", info);
                WriteTopic(writer, _topicA, "Topic 1. Exits", _questionsA);
                WriteTopic(writer, _topicB, "Topic 2. Extinguishers", _questionsB);
                // The Course partition is finalized before anything goes into Tickets.
                writer.FinalizePartition(PackagePartitionType.Course);

                writer.WriteObject(PackagePartitionType.Tickets, "/.info", new TicketsInfo());
                // The ticket file is named by its id, and it takes the first question of each
                // topic.
                writer.WriteObject(PackagePartitionType.Tickets, "/" + _ticket,
                    new TicketDto { Id = _ticket, Number = 1, Questions = new List<Guid> { _questionsA[0], _questionsB[0] } });
            }
            return path;
        }

        private static void WriteTopic(ICoursePackageWriter writer, Guid topicId, string name, IList<Guid> questions)
        {
            // A topic is stored at /topics/<id> with its question ids in order, and each question
            // at /questions/<id>.
            writer.WriteObject(PackagePartitionType.Course, "/topics/" + topicId,
                new TopicDto { Id = topicId, Name = name, Questions = questions.ToList() });
            for (int i = 0; i < questions.Count; i++)
            {
                writer.WriteObject(PackagePartitionType.Course, "/questions/" + questions[i], new QuestionDto
                {
                    Id = questions[i],
                    Topic = topicId,
                    Text = name + ": question " + (i + 1),
                    AnswerType = CourseAnswerType.Single,
                    Answers = new[] { new CourseQuestionAnswer(1, "yes", true), new CourseQuestionAnswer(2, "no", false) },
                    Version = 1
                });
            }
        }

        [Fact]
        public void Training_written_into_a_course_package_is_read_back()
        {
            var path = Path.Combine(_dir, "training.ecp");
            var trainingId = Guid.NewGuid();
            using (var writer = new EcpCoursePackageWriter(path, _crypto, true))
            {
                writer.WriteObject(PackagePartitionType.Course, "/.info", new CourseInfo(_courseId, 1, DateTime.Now, "C-2", "With a drill",
                    CourseSource.Commercial, CourseType.Course, new CourseAreaReference[0], false));
                // TrainingWriteService writes the training into the same package writer. It is
                // read back below at /itrainings/<code>/.info.
                new TrainingWriteService().Write(new TrainingInfo
                {
                    Id = trainingId, Code = "T-1", Name = "Extinguisher drill", Version = 3,
                    Themes = new List<TrainingThemeDto>(), Exercises = new List<ExerciseDto>()
                }, writer);
            }

            using (var facade = new EcpCourseLoader(_crypto, _dir).Load(path))
            {
                Assert.NotNull(facade.GetTrainingFacadeByCode("T-1"));
                var info = facade.CourseDirectory.GetFile("/itrainings/T-1/.info").AsObject<TrainingInfo>();
                Assert.Equal(trainingId, info.Id);
                Assert.Equal("Extinguisher drill", info.Name);
                Assert.Equal(3, info.Version);
            }
        }

        private string WriteNormative(Guid top, Guid item, Guid question)
        {
            var path = Path.Combine(_dir, "normative.enp");
            using (var writer = new EcpCoursePackageWriter(path, _crypto, true))
            {
                writer.WriteObject(PackagePartitionType.Course, "/.info", new CourseInfo(Guid.NewGuid(), 3, DateTime.Now, "N-1", "Fire code",
                    CourseSource.Commercial, CourseType.Course, new CourseAreaReference[0], false));
                // The heading lists only the top item. The child item's parent is given by its own
                // Parent field.
                writer.WriteObject(PackagePartitionType.Course, "/.heading", new DocumentHeadingStub { Headings = new List<Guid> { top } });
                // The collection initializer adds the child item to the top item's Items list.
                writer.WriteObject(PackagePartitionType.Course, "/items/" + top, new DocumentItemStub { Id = top, Name = "Exits", Items = { item } });
                writer.WriteObject(PackagePartitionType.Course, "/items/" + item, new DocumentItemStub { Id = item, Name = "Doors", Parent = top });
                writer.WriteObject(PackagePartitionType.Course, "/questions/" + question, new NormativeQuestionStub
                {
                    Id = question, Text = "<img src=\"/NormativeImages/" + question + "/3/a.png\">", Help = "",
                    Answers = new[] { new CourseQuestionAnswer(1, "yes", true) }, DocumentItems = new[] { item }, Images = { { "a.png", "" } }
                });
            }
            return path;
        }

        [Fact]
        public void Normative_document_item_has_its_heading_as_parent()
        {
            Guid top = Guid.NewGuid(), item = Guid.NewGuid();
            using (var facade = new EnpNormativeFacade(new EcpCoursePackageReader(WriteNormative(top, item, Guid.NewGuid()), _crypto)))
            {
                // The top item has no parent, and the child's Parent resolves to the top item.
                Assert.Null(facade.Items.GetById(top).Parent);
                Assert.Equal(top, facade.Items.GetById(item).Parent.Id);
            }
        }

        [Fact]
        public void Normative_question_image_links_are_moved_to_the_new_test_version()
        {
            var question = Guid.NewGuid();
            using (var normative = new EnpNormativeFacade(new EcpCoursePackageReader(WriteNormative(Guid.NewGuid(), Guid.NewGuid(), question), _crypto)))
            {
                // The aggregated test has version 5. The remapped link changes from
                // /NormativeImages/<question>/3/a.png to /QuestionImages/<new id>/5/a.png.
                var q = new AggregatableNormativeTestFacade("Fire code test", 5, null).AddTopic("Exits", "", 100).AddQuestion(normative.Questions.GetById(question));
                Assert.Equal("<img src=\"/QuestionImages/" + q.NewId + "/5/a.png\">", q.GetRemappedQuestion().Text);
            }
        }

        private EcpCourseService CreateService()
        {
            // The service, its repository and the loader all use the same crypto service and
            // folder.
            return new EcpCourseService(_crypto, new FileCoursesRepository(new EcpCourseLoader(_crypto, _dir), _dir));
        }

        [Fact]
        public void Package_written_by_the_writer_is_read_back_by_the_loader()
        {
            var path = WriteCourse("read");

            using (var facade = new EcpCourseLoader(_crypto, _dir).Load(path))
            {
                Assert.Equal(_courseId, facade.CourseInfo.Id);
                Assert.Equal("Fire safety", facade.CourseInfo.Name);
                Assert.Equal(CourseSource.Commercial, facade.CourseInfo.Source);
                Assert.Equal(2, facade.Topics.Count);
                Assert.Equal(5, facade.Questions.Count);

                var topic = facade.Topics.GetById(_topicB);
                Assert.Equal("Topic 2. Extinguishers", topic.Name);
                // Topic B's questions come back in the order they were written.
                Assert.Equal(_questionsB, topic.Questions.Select(q => q.Id).ToList());

                var question = facade.Questions.GetById(_questionsA[2]);
                Assert.Equal("Topic 1. Exits: question 3", question.Text);
                Assert.Equal(new[] { true, false }, question.Answers.Select(a => a.IsCorrect).ToArray());

                var ticket = facade.Tickets.GetById(_ticket);
                // The ticket's questions resolve to the written ids in the written order.
                Assert.Equal(new[] { _questionsA[0], _questionsB[0] }, ticket.Questions.Select(q => q.Id).ToArray());
            }
        }

        [Fact]
        public void Package_cannot_be_read_with_another_distribution_cipher()
        {
            var path = WriteCourse("other-cipher");
            var other = new CryptoService(new byte[] { 0x99, 0x98, 0x97, 0x96 });

            // Any exception passes, since the test does not assert the exact failure type.
            Assert.ThrowsAny<Exception>(() =>
            {
                using (var reader = new EcpCoursePackageReader(path, other))
                    reader.OpenPartition(PackagePartitionType.Course).GetFile("/.info").AsObject<CourseInfo>();
            });
        }

        [Fact]
        public void Writer_refuses_tickets_before_the_course_and_writes_into_no_finalized_partition()
        {
            var path = Path.Combine(_dir, "order.ecp");
            using (var writer = new EcpCoursePackageWriter(path, _crypto, true))
            {
                // Writing tickets before the Course partition, finalizing a partition never
                // started, and a symlink to a missing target all throw InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() =>
                    writer.WriteObject(PackagePartitionType.Tickets, "/.info", new TicketsInfo()));
                Assert.Throws<InvalidOperationException>(() =>
                    writer.FinalizePartition(PackagePartitionType.Tickets));
                Assert.Throws<InvalidOperationException>(() =>
                    writer.WriteSymlink(PackagePartitionType.Course, "/missing", "/alias"));

                writer.WriteObject(PackagePartitionType.Course, "/.info", new TicketsInfo());
                writer.FinalizePartition(PackagePartitionType.Course);
                // Once the Course partition is finalized, writing more into it throws.
                Assert.Throws<InvalidOperationException>(() =>
                    writer.WriteText(PackagePartitionType.Course, "late", "/late.txt"));
            }
        }

        [Fact]
        public void Tickets_are_generated_into_a_new_package_by_topic_question_counts()
        {
            var path = WriteCourse("source");
            var newPath = Path.Combine(_dir, "generated.ecp");
            // Four tickets of three questions each, as asserted below by the count and by the
            // QuestionsInTicket parameter.
            var generator = new DefaultTicketGenerator(4, 3, 1, TopicDistributionType.TicketsCountRatio);

            // Version 2 is given to the new package. Topic weights of 2 for A and 1 for B split
            // every three-question ticket into two questions from A and one from B.
            CreateService().GenerateTickets(path, newPath, 2, generator,
                new Dictionary<Guid, double> { { _topicA, 2 }, { _topicB, 1 } }, TopicDistributionType.TicketsCountRatio);

            using (var reader = new EcpCoursePackageReader(newPath, _crypto))
            using (var facade = new EcpCourseFacade(reader))
            {
                Assert.Equal(2, facade.CourseInfo.Version);
                Assert.Equal(_courseId, facade.CourseInfo.Id);
                // The course's files were copied as they are stored and still read with the cipher.
                Assert.Equal("Topic 2. Extinguishers", facade.Topics.GetById(_topicB).Name);
                Assert.Equal("Topic 1. Exits: question 2", facade.Questions.GetById(_questionsA[1]).Text);
                Assert.Equal("3", facade.TicketsInfo.Params["QuestionsInTicket"]);

                var tickets = facade.Tickets.ToList();
                Assert.Equal(4, tickets.Count);
                Assert.Equal(new[] { 1, 2, 3, 4 }, tickets.Select(t => t.Number).OrderBy(n => n).ToArray());
                foreach (var ticket in tickets)
                {
                    var ids = ticket.Questions.Select(q => q.Id).ToList();
                    // Three distinct ids, so no ticket repeats a question.
                    Assert.Equal(3, ids.Distinct().Count());
                    Assert.Equal(2, ids.Count(_questionsA.Contains));
                    Assert.Equal(1, ids.Count(_questionsB.Contains));
                }
            }
        }

        [Fact]
        public void Ticket_generation_fails_on_a_topic_short_of_questions_and_leaves_no_package()
        {
            var path = WriteCourse("short");
            var newPath = Path.Combine(_dir, "short-generated.ecp");
            var service = CreateService();

            // More questions asked of a topic than it holds (by count).
            Assert.Throws<NotEnoughTopicQuestionsException>(() =>
                service.GenerateTickets(path, newPath, 2, new DefaultTicketGenerator(2, 2, 1, TopicDistributionType.TicketsCountRatio),
                    new Dictionary<Guid, double> { { _topicB, 3 } }, TopicDistributionType.TicketsCountRatio));
            // After a failed run, no package is left at the new path.
            Assert.False(File.Exists(newPath));

            // A ticket larger than all the questions of the chosen topics.
            Assert.Throws<NotEnoughQuestionsException>(() =>
                service.GenerateTickets(path, newPath, 2, new DefaultTicketGenerator(2, 3, 1, TopicDistributionType.TicketsCountRatio),
                    new Dictionary<Guid, double> { { _topicB, 2 } }, TopicDistributionType.TicketsCountRatio));
            Assert.False(File.Exists(newPath));

            // An unknown topic.
            Assert.Throws<TopicDoesNotExistException>(() =>
                service.GenerateTickets(path, newPath, 2, new DefaultTicketGenerator(2, 3, 1, TopicDistributionType.TicketsCountRatio),
                    new Dictionary<Guid, double> { { Guid.NewGuid(), 1 } }, TopicDistributionType.TicketsCountRatio));
            Assert.False(File.Exists(newPath));
        }

        [Fact]
        public void Ticket_generation_fails_when_the_topic_counts_fall_short_of_the_ticket()
        {
            var path = WriteCourse("quota");
            var newPath = Path.Combine(_dir, "quota-generated.ecp");

            // One question of each topic by count, for tickets of three.
            var run = Task.Run(() => CreateService().GenerateTickets(path, newPath, 2,
                new DefaultTicketGenerator(2, 3, 1, TopicDistributionType.TicketsCountRatio),
                new Dictionary<Guid, double> { { _topicA, 1 }, { _topicB, 1 } }, TopicDistributionType.TicketsCountRatio));

            // WaitAny returns 0 when the task finished within the time, and -1 on timeout. The
            // task's exception wraps the generator's.
            Assert.Equal(0, Task.WaitAny(new Task[] { run }, TimeSpan.FromSeconds(30)));
            Assert.IsType<NotEnoughQuestionsException>(run.Exception.InnerException);
            Assert.False(File.Exists(newPath));
        }

        [Fact]
        public void Deleting_all_tickets_marks_them_deleted_in_place()
        {
            var path = WriteCourse("delete");

            CreateService().DeleteAllTickets(path);

            using (var reader = new EcpCoursePackageReader(path, _crypto))
            using (var facade = new EcpCourseFacade(reader))
            {
                Assert.Equal(0, facade.Tickets.Count);
                // The ticket file is still in the package with its Deleted flag set, so Tickets
                // counts none while the five questions stay.
                Assert.True(facade.TicketsDirectory.GetFile("/" + _ticket).Deleted);
                Assert.Equal(5, facade.Questions.Count);
            }
        }

        [Fact]
        public void Copying_a_truncated_package_file_ends_with_what_there_is()
        {
            // The length prefix promises ten bytes, two follow.
            var source = new MemoryStream(new byte[] { 10, 0, 0, 0, 1, 2 });
            var dest = new MemoryStream();

            // The copy runs on a task with a timeout, so a read loop waiting for the missing eight
            // bytes fails the test instead of hanging.
            var copy = Task.Run(() => source.CopyToWithLengthPrefix(dest, 0));

            Assert.True(copy.Wait(TimeSpan.FromSeconds(30)));
            // Only the two bytes actually present are copied.
            Assert.Equal(new byte[] { 1, 2 }, dest.ToArray());
        }

        [Fact]
        public void Catalogue_named_by_a_bare_file_name_is_written_into_the_current_folder()
        {
            var current = Environment.CurrentDirectory;
            // The current directory is process-wide, so it is restored in finally even when Create
            // throws.
            Environment.CurrentDirectory = _dir;
            try
            {
                // A bare file name resolves against the current directory, here the test folder.
                new EccCatalogueService(_crypto).Create("catalogue.ecc", new Calvanex.Courses.Stubs.CatalogueStub());
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }

            Assert.True(File.Exists(Path.Combine(_dir, "catalogue.ecc")));
        }

        private static List<CourseTopic> TopicsWithAQuestionlessOneFirst()
        {
            // Three questions with no ids and no answers, enough to fill two tickets of two.
            var questions = Enumerable.Range(1, 3)
                .Select(i => new CourseQuestion(null, "Question " + i, null, CourseAnswerType.Single, new CourseQuestionAnswer[0], null));
            return new List<CourseTopic>
            {
                new CourseTopic("Documents only", null, new CourseQuestion[0], new CourseDocumentReference[0], new CourseScormReference[0]),
                new CourseTopic("Exits", null, questions.ToList(), new CourseDocumentReference[0], new CourseScormReference[0]),
            };
        }

        [Fact]
        public void Course_tickets_are_dealt_past_a_topic_without_questions()
        {
            // The Calvanex.Courses.Tickets generator takes three arguments, and it must still deal
            // two tickets of two from the Exits topic's three questions.
            var tickets = new Calvanex.Courses.Tickets.DefaultTicketGenerator(2, 2, 1)
                .GenerateTickets(TopicsWithAQuestionlessOneFirst()).ToList();

            Assert.Equal(2, tickets.Count);
            Assert.All(tickets, t => Assert.Equal(2, t.Questions.Count));
        }

        [Fact]
        public void Generated_tickets_are_dealt_past_a_topic_without_questions()
        {
            var tickets = new DefaultTicketGenerator(2, 2, 1, TopicDistributionType.TicketsCountRatio)
                .GenerateTickets(TopicsWithAQuestionlessOneFirst(), false).ToList();

            Assert.Equal(2, tickets.Count);
            Assert.All(tickets, t => Assert.Equal(2, t.Questions.Count));
        }

        [Fact]
        public void Randomized_questions_are_read_by_index_in_their_shuffled_order()
        {
            var questions = Enumerable.Range(1, 10)
                .Select(i => new CourseQuestion(null, "Question " + i, null, CourseAnswerType.Single, new CourseQuestionAnswer[0], null));
            var provider = new EnumerableProvider<CourseQuestion>(questions.ToList()).Randomize(7);

            // The shuffled enumeration order must match reading indexes 0 to 9 one by one with
            // GetAtIndex.
            Assert.Equal(provider.ToList(), Enumerable.Range(0, 10).Select(provider.GetAtIndex).ToList());
        }
    }
}
