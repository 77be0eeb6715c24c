/*
 * Builds encrypted course and test packages and edits tickets inside existing packages. Course
 * creation parses sources into a topic tree and fills the Main partition in order: info,
 * description, source, topics, questions, documents, PDFs, SCORM content and trainings. It then
 * finalizes Main and, when a course ticket generator is given and questions were written, fills
 * the Tickets partition. Test and ticket regeneration read an existing course through the
 * repository, remap or copy its questions and topics into a new package, and emit generated
 * tickets. Ticket deletion reopens the package file and overwrites each ticket's one-byte marker
 * in place instead of rewriting the package.
 */
using Calvanex.Courses;
using Calvanex.Courses.Generation.Aggregation;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses.Generation.Packages.Trainings.Models;
using Calvanex.Courses.Generation.Packages.Trainings.Readers;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Generation.Tickets.Format;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Docx;
using Calvanex.Docx.DocumentStructure;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Trainings;
using Calvanex.Core;

namespace Calvanex.Courses.Generation.Generators.Course
{
    /// <summary>
    /// Implements ICourseService on top of EcpCoursePackageWriter and EcpCoursePackageReader; every
    /// package it writes has a Main partition, finalized before any Tickets partition entry is
    /// written.
    /// </summary>
    public class EcpCourseService : ICourseService
    {
        /// <summary>
        /// Crypto service handed to the package writer only when encryption is requested; reading
        /// unencrypted packages uses a separate no-encryption service.
        /// </summary>
        private readonly ICryptoService _service;
        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _courseRepository;
        /// <summary>
        /// Created here rather than injected, so tag filtering of questions cannot be swapped
        /// through the constructor.
        /// </summary>
        private readonly ICourseFilter _courseFilter;

        /// <summary>
        /// Lazy match from "&lt;img" to the first '&gt;', so each tag is matched separately even
        /// when several share one line.
        /// </summary>
        private static readonly Regex FilterImg = new Regex("<img(.*?)/?>");
        /// <summary>
        /// Splits a numbered topic name into prefix word plus space, number and the rest: "Topic 7.
        /// Safety" gives "Topic ", "7" and ". Safety". Group 3 is used for sorting and groups 1 and
        /// 3 for renumbering.
        /// </summary>
        private static readonly Regex TopicNameRegex = new Regex(@"(\w*\s)(\d+)(\.\s.*)", RegexOptions.Compiled);

        public EcpCourseService(ICryptoService service, Calvanex.Core.IMaterialRepository<ICourseFacade> courseRepository)
        {
            _service = service;
            _courseRepository = courseRepository;
            _courseFilter = new CourseFilter();
        }

        /// <summary>
        /// Reads the "/.info" object of the Main partition with a no-encryption reader and returns
        /// null when the file is missing, since T is a reference type.
        /// </summary>
        public T GetInfoFromNoEncryptedCourse<T>(string fileName) where T : class
        {
            if (File.Exists(fileName))
            {
                using (ICoursePackageReader reader = CreateReaderWithNoEncryptionCryptoService(fileName))
                {
                    return reader.OpenPartition(PackagePartitionType.Main).GetFile("/.info").AsObject<T>();
                }
            }
            return default(T);
        }

        #region Ticket Methods

        /// <summary>
        /// Marks one ticket deleted in the stored package of the course's creator node. Returns
        /// false when the file name is empty, the package file is absent, or the ticket is missing
        /// or already deleted.
        /// </summary>
        public virtual bool DeleteTicket(UserCourse course, Guid ticketId)
        {
            string courseDir = CalvanexPaths.OfNode(course.CreatorNode.Name).Courses;
            string fileName = Path.GetFileName(course.FileName);
            if (fileName == null)
                return false;
            string path = Path.Combine(courseDir, fileName);
            if (!File.Exists(path))
                return false;
            long offset;


            // The facade is used only to find the marker offset and is disposed before the file is
            // reopened with FileShare.None, so the exclusive write does not meet an open handle
            // from this facade.
            using (ICourseFacade facade = _courseRepository.Load(path))
            {
                PackageFile ticket = facade.TicketsDirectory.GetFile(ticketId.ToString());
                if ((ticket == null) || ticket.Deleted)
                    return false;
                // PackageFile.GetOffset возвращает смещение за маркером файла, 
                // для получения смещения маркера нужно вычесть единицу 
                offset = ticket.GetOffset() - 1;
            }

            // The file is opened for writing only, without truncation, so only the single marker
            // byte changes and the rest of the package stays as it was.
            using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Write, FileShare.None))
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    fileStream.Seek(offset, SeekOrigin.Begin);
                    // BinaryWriter writes a bool as one byte, so false overwrites exactly the
                    // marker byte and flags the ticket as deleted.
                    writer.Write(false);
                }

            return true;
        }

        /// <summary>
        /// Flags every file in the tickets directory as deleted, including ones already flagged,
        /// which is harmless because the same byte is written again.
        /// </summary>
        public virtual void DeleteAllTickets(string path)
        {
            IList<long> offsets;
            using (ICourseFacade facade = _courseRepository.Load(path))
            {
                // ToList materializes the offsets while the facade is still open; the lazy query
                // could not run after the facade is disposed.
                offsets = facade
                    .TicketsDirectory
                    .Members
                    .OfType<PackageFile>()
                    .Select(delegate (PackageFile f)
                    {
                        // PackageFile.GetOffset возвращает смещение за маркером файла, 
                        // для получения смещения маркера нужно вычесть единицу 
                        return f.GetOffset() - 1;
                    })
                    .ToList();
            }

            // One exclusive handle serves all offsets; each Seek is absolute, so the order of the
            // offsets does not matter.
            using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Write, FileShare.None))
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    foreach (long offset in offsets)
                    {
                        fileStream.Seek(offset, SeekOrigin.Begin);
                        writer.Write(false);
                    }
                }
        }

        /// <summary>
        /// Builds a new course from an aggregatable view of the base course. It keeps only topics
        /// named in topicsDistribution, generates tickets from them, and writes only the questions
        /// those tickets use.
        /// </summary>
        public virtual TestGenerationResult GenerateTickets(string baseCoursePath, string newCoursePath,
            CourseInfo newCourseInfo, ITicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> generator,
            IDictionary<string, double> topicsDistribution, TopicDistributionType distributionType)
        {
            if (generator == null) throw new ArgumentNullException("generator");
            if (topicsDistribution == null) throw new ArgumentNullException("topicsDistribution");

            TestGenerationResult result = new TestGenerationResult
            {
                CourseInfo = newCourseInfo, 
                QuestionsCount = 0
            };

            // The base facade stays open for the whole method because the aggregatable questions
            // and topics read from it while they are written.
            using (ICourseFacade oldFacade = _courseRepository.Load(baseCoursePath))
            {
                AggregatableCourseFacade facade;

                // Wraps the old facade with the new course version, so the remapped questions and
                // topics belong to that version.
                facade = new AggregatableCourseFacade(oldFacade, newCourseInfo.Version);
                Dictionary<IEnumerable<AggregatableQuestion>, QuestionGroupInfo> distribution =
                    new Dictionary<IEnumerable<AggregatableQuestion>, QuestionGroupInfo>();

                foreach (AggregatableTopic topic in facade.NewTopics)
                {
                    double percent;
                    if (topicsDistribution.TryGetValue(topic.NewTopic.Name, out percent))
                    {
                        List<AggregatableQuestion> topicQuestions = topic.Questions.ToList();
                        // Under PercentageRatio the topic's question count is compared with the
                        // distribution value; a topic with 3 questions and a value of 5 throws
                        // before any output file is created.
                        if (distributionType == TopicDistributionType.PercentageRatio && topicQuestions.Count < percent)
                            throw new NotEnoughTopicQuestionsException(topic.NewTopic.Name);

                        // Each topic's question list is the dictionary key, so the generator picks
                        // questions per topic from these lists using the QuestionGroupInfo value.
                        distribution.Add(topicQuestions, new QuestionGroupInfo
                        {
                            OwnerName = topic.NewTopic.Name, 
                            Value = percent
                        });
                    }
                }

                // Tickets are generated before the writer is created, so a shortage of questions
                // throws without leaving a partial output file.
                List<AggregationCourseTicket> tickets = GenerateTickets(generator, distribution).ToList();
                // Sorts by the title after the number, e.g. ". Alpha" before ". Beta". Names the
                // regex does not match give an empty group and sort first.
                List<AggregatableQuestion> questions = tickets
                    .SelectMany(t => t.Questions)
                    .OrderBy(q => TopicNameRegex.Match(q.Topic.NewTopic.Name).Groups[3].Value)
                    .ToList();


                // Creates a new encrypted package at newCoursePath.
                using (ICoursePackageWriter writer = CreateWriter(newCoursePath, true, true))
                {
                    writer.WriteObject(PackagePartitionType.Main, "/.info", newCourseInfo);

                    // A question shared by several tickets is written once, so QuestionsCount
                    // counts distinct questions. Writing a question also appends its new id to its
                    // topic, which must happen before the topics are written.
                    foreach (AggregatableQuestion question in questions.Distinct())
                    {
                        QuestionDto questionDto = question.WriteRemappedQuestion(writer);
                        question.Topic.NewTopic.Questions.Add(questionDto.Id);
                        result.QuestionsCount++;
                    }

                    // Topics are renumbered in sorted order: if "Topic 7. Safety" comes first it
                    // becomes "Topic 1. Safety". Names without the pattern keep their text and do
                    // not use up a number.
                    int topicCounter = 1;
                    // Only topics that own at least one written question end up in the new
                    // package.
                    foreach (AggregatableTopic topic in questions.Select(q => q.Topic).Distinct())
                    {
                        Match match = TopicNameRegex.Match(topic.NewTopic.Name);
                        if (match.Success)
                        {
                            topic.NewTopic.Name = String.Format("{0}{1}{2}", match.Groups[1].Value, topicCounter++,
                                match.Groups[3].Value);
                        }
                        topic.WriteRemappedTopic(writer);
                    }

                    // Main must be finalized before any Tickets partition entry is written.
                    writer.FinalizePartition(PackagePartitionType.Main);

                    writer.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());

                    // The generator document is optional; when the generator returns no stream,
                    // "/.bgen" is simply not written.
                    using (Stream generatorDocument = generator.OpenGeneratorDocument())
                    {
                        if (generatorDocument != null)
                            writer.WriteStream(PackagePartitionType.Tickets, generatorDocument, "/.bgen");
                    }

                    // Ticket stubs go last, after the tickets info object and the optional
                    // generator document.
                    foreach (AggregationCourseTicket ticket in tickets)
                        ticket.WriteTicketStub(writer);
                }

                // Cache is cleared only after the writer is disposed, since the remapped questions
                // read from the old facade while writing.
                oldFacade.ClearCache();
            }

            return result;
        }

        /// <summary>
        /// Makes a new version of an existing course. It copies everything except "/.info" and the
        /// questions directory raw, rewrites the questions for newVersion, then regenerates tickets
        /// from topics looked up by id with their distribution values.
        /// </summary>
        public virtual void GenerateTickets(string path, string newPath, int newVersion, ITicketGenerator generator,
            IDictionary<Guid, double> topicsDistribution, TopicDistributionType distributionType)
        {
            if (generator == null) throw new ArgumentNullException("generator");
            if (topicsDistribution == null) throw new ArgumentNullException("topicsDistribution");

            Dictionary<IEnumerable<CourseQuestion>, QuestionGroupInfo> distribution =
                new Dictionary<IEnumerable<CourseQuestion>, QuestionGroupInfo>();

            using (ICourseFacade oldFacade = _courseRepository.Load(path))
            {
                // A course without a "/questions" directory cannot give tickets, so it is rejected
                // before any output is created.
                if ((oldFacade.CourseDirectory.GetDirectory("/questions") == null))
                    throw new EmptyQuestionsException();

                foreach (KeyValuePair<Guid, double> kv in topicsDistribution)
                {
                    CourseTopic topic;
                    // Any failure of the lookup by id is reported as TopicDoesNotExistException,
                    // hiding the original exception type.
                    try
                    {
                        topic = oldFacade.Topics.GetById(kv.Key);
                    }
                    catch
                    {
                        throw new TopicDoesNotExistException();
                    }
                    List<CourseQuestion> qestionsByTopic = topic.Questions.ToList();
                    // Same PercentageRatio check as the aggregatable variant, except this
                    // exception also reports the available and required counts, with the value
                    // truncated to int.
                    if (distributionType == TopicDistributionType.PercentageRatio && qestionsByTopic.Count < kv.Value)
                        throw new NotEnoughTopicQuestionsException(topic.Name, qestionsByTopic.Count, (int) kv.Value);

                    distribution.Add(qestionsByTopic, new QuestionGroupInfo
                    {
                        OwnerName = topic.Name, 
                        Value = kv.Value
                    });
                }

                // Any exception after the output is created removes the partial file, then is
                // rethrown; a failed delete is swallowed so the original error surfaces.
                try
                {
                    using (ICoursePackageWriter writer = CreateWriter(newPath, true, true))
                    {
                        // Copies the old course info unchanged except for the version, including
                        // all extra params, so the new package keeps the course identity.
                        CourseInfo newCourseInfo = new CourseInfo(oldFacade.CourseInfo.Id, newVersion,
                            oldFacade.CourseInfo.Timestamp, oldFacade.CourseInfo.Code, oldFacade.CourseInfo.Name,
                            oldFacade.CourseInfo.Source, oldFacade.CourseInfo.Type, oldFacade.CourseInfo.ParentAreas.ToArray(), oldFacade.CourseInfo.IsQuestionnaire);
                        foreach (KeyValuePair<string, string> keyValuePair in oldFacade.CourseInfo.Params)
                        {
                            newCourseInfo.Params.Add(keyValuePair);
                        }
                        writer.WriteObject(PackagePartitionType.Main, "/.info", newCourseInfo);

                        // Directory paths starting with "/questions" are skipped because the
                        // questions are rewritten below with the new version.
                        foreach (PackageDirectory packageDirectory in oldFacade.CourseDirectory.Members.OfType<PackageDirectory>())
                        {
                            if (!packageDirectory.Path.StartsWith("/questions")) WriteDirectory(packageDirectory, writer);
                        }

                        // Root files are copied as their stored bytes through WritePureStream, so
                        // they are not read through the crypto service or encoded again.
                        foreach (PackageFile packageFile in oldFacade.CourseDirectory.Members.OfType<PackageFile>())
                        {
                            if (!packageFile.Path.StartsWith("/.info"))
                            {
                                using (Stream stream = packageFile.OpenPurePart())
                                {
                                    writer.WritePureStream(PackagePartitionType.Main, stream, packageFile.Path);
                                }
                            }
                        }

                        // Questions are rewritten after the raw copy so that they carry the new
                        // version.
                        WriteQuestions(oldFacade.CourseDirectory.GetDirectory("/questions"), writer, newVersion);

                        writer.FinalizePartition(PackagePartitionType.Main);
                        // The non-generic generator is expected to also implement the course-typed
                        // interface; its info and tickets are written into the Tickets partition.
                        var courseTicketGenerator = generator as ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>;

                        writer.WriteObject(PackagePartitionType.Tickets, "/.info", courseTicketGenerator.GetInfo());
                        try
                        {
                            // The questionnaire flag counts only when it is exactly true; a group
                            // shortage with an owner name becomes a topic-level exception.
                            WriteTickets(writer,
                                courseTicketGenerator.GenerateTickets(distribution, oldFacade.CourseInfo.IsQuestionnaire == true));
                        }
                        catch (NotEnoughQuestionsForGroupException exc)
                        {
                            if (String.IsNullOrEmpty(exc.OwnerName))
                                throw exc;
                            else
                                throw new NotEnoughTopicQuestionsException(exc.OwnerName);
                        }
                    }
                }
                catch (Exception exc)
                {

                    // Cleanup is best-effort: the original exception is what the caller gets even
                    // if the file cannot be deleted.
                    try
                    {
                        if (File.Exists(newPath)) File.Delete(newPath);
                    }
                    catch
                    {
                        // ignored
                    }

                    throw exc;
                }
                oldFacade.ClearCache();
            }
        }

        /// <summary>
        /// Forces ticket generation with ToList so that a question shortage surfaces here and can
        /// be converted. An exception without an owner name is rethrown unchanged; one with an
        /// owner becomes NotEnoughTopicQuestionsException.
        /// </summary>
        private static IEnumerable<AggregationCourseTicket> GenerateTickets(ITicketGenerator<AggregatableFacade, AggregatableQuestion,
            AggregationCourseTicket> generator, IDictionary<IEnumerable<AggregatableQuestion>, QuestionGroupInfo> distribution)
        {
            try
            {
                // The questionnaire flag is always false for aggregated tests.
                return generator.GenerateTickets(distribution, false).ToList();
            }
            catch (NotEnoughQuestionsForGroupException ex)
            {
                if (String.IsNullOrEmpty(ex.OwnerName))
                    throw ex;
                else
                    throw new NotEnoughTopicQuestionsException(ex.OwnerName);
            }
        }

        #endregion

        #region Create Course Methods

        /// <summary>
        /// Core course build from a parsed topic tree. Validates the name and output path, writes
        /// all Main content in a fixed order, then writes tickets when possible; a group shortage
        /// deletes the output and is reported per course and topic.
        /// </summary>
        protected virtual void CreateCourse(ICourseSourcesInfo sources, InfoPathCourseDom dom, CourseInfo info,
            ITicketGenerator generator, bool encrypted, string output)
        {
            // Copies the questionnaire flag from the parsed tree before info is written, so the
            // stored info and ticket generation see the same value.
            info.IsQuestionnaire = dom.IsQuestionnaire;
            if (String.IsNullOrEmpty(info.Name))
                throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output))
                throw new ArgumentException("output must be not empty and not null");

            IEnumerable<CourseQuestion> questions = dom.Topics.SelectMany(t => t.Questions);
            IEnumerable<CourseDocumentReference> docs = dom.Topics.SelectMany(t => t.Documents);
            List<CoursePdfDocumentReference> pdfList = dom.Topics.SelectMany(t => t.PdfDocuments).ToList();
            List<CourseScormReference> scorms = dom.Topics.SelectMany(t => t.Scorms).ToList();
            List<CourseTrainingReference> trainings = dom.Topics.SelectMany(t => t.Trainings).ToList();

            try
            {
                // The encrypted flag chooses whether the writer gets the crypto service; a new
                // file is always created.
                using (ICoursePackageWriter writer = CreateWriter(output, encrypted, true))
                {
                    // Trainings are read first because both the topic writer (module counts) and
                    // the training writer need the same data per training code.
                    Dictionary<string, TrainingData> trainingsDataByCode = ReadTrainings(trainings, sources, info);

                    writer.WriteObject(PackagePartitionType.Main, "/.info", info);

                    WriteDescription(writer, sources);

                    using (Stream sourceStream = sources.OpenSourceStream())
                    {
                        if (sourceStream != null)
                        {
                            writer.WriteStream(PackagePartitionType.Main, sourceStream, "/.source");
                        }
                    }

                    WriteTopics(writer, dom.Topics, trainingsDataByCode);

                    // The preprocess flag is true, so image links in question text, help, main
                    // image and answers are rewritten to per-question image folders.
                    int questionsWrited = WriteQuestions(writer, questions, info.Version, true);

                    WriteDocs(writer, docs, sources);

                    if (pdfList.Any())
                    {
                        WritePdfDocuments(writer, pdfList, sources);
                    }

                    WriteScorms(writer, scorms, sources);

                    WriteTrainings(writer, trainings, trainingsDataByCode, sources);

                    writer.FinalizePartition(PackagePartitionType.Main);

                    var courseTicketGenerator = generator as ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>;

                    // The Tickets partition is written only when a course-typed generator was
                    // passed and at least one question was written; otherwise the package has Main
                    // only.
                    if (courseTicketGenerator != null && questionsWrited > 0)
                    {
                        writer.WriteObject(PackagePartitionType.Tickets, "/.info", courseTicketGenerator.GetInfo());

                        using (Stream generatorDocument = courseTicketGenerator.OpenGeneratorDocument())
                        {
                            if (generatorDocument != null)
                                writer.WriteStream(PackagePartitionType.Tickets, generatorDocument, "/.bgen");
                        }

                        WriteTickets(writer, courseTicketGenerator.GenerateTickets(dom.Topics, info.IsQuestionnaire == true));
                    }
                }
            }
            catch (NotEnoughQuestionsForGroupException e)
            {
                // Only a group shortage triggers deletion of the output here; other exceptions
                // leave whatever was written.
                File.Delete(output);
                if (String.IsNullOrEmpty(e.OwnerName))
                    throw e;
                else
                {
                    // Builds the label from code and name: Code "A1" with Name "Safety" gives "A1
                    // Safety", while an empty code or a code equal to the name gives just
                    // "Safety".
                    string courseLabel = String.Empty;
                    if (string.IsNullOrEmpty(info.Code) || info.Code == info.Name)
                    {
                        courseLabel = info.Name;
                    }
                    else
                        courseLabel = info.Code + " " + info.Name;
                    throw new NotEnoughQuestionsForCourseInThemeException(courseLabel, e.OwnerName);
                }
            }
        }

        /// <summary>
        /// Self-contained sources supply both the topic tree and the course info. Passing a null
        /// generator means no Tickets partition is written, and the result counts every parsed
        /// question.
        /// </summary>
        public virtual TestGenerationResult CreateCourse(ISelfContainedCourseSourcesInfo sources, bool encrypted, string output)
        {
            InfoPathCourseDom dom = sources.ParseCourseXml();
            CourseInfo info = sources.CreateCourseInfo(dom);

            CreateCourse(sources, dom, info, null, encrypted, output);

            return new TestGenerationResult
            {
                CourseInfo = info,
                QuestionsCount = dom.Topics.Sum(t => t.Questions.Count)
            };
        }

        /// <summary>
        /// Parses the ticket generation document from the sources, filters each topic's questions
        /// by the tags it lists, then builds the course with the given generator.
        /// </summary>
        public virtual void CreateCourse(ICourseSourcesInfoWithTicketGenerationInfoPath sources, CourseInfo info,
            ITicketGenerator generator, bool encrypted, string output)
        {
            InfoPathCourseDom dom = sources.ParseCourseXml();

            GeneratorParser tickets = new GeneratorParser();
            GeneratorDocument doc = tickets.Parse(sources.TicketGenerationInfoPath);
            // Filtering mutates the parsed topics before CreateCourse, so only filtered questions
            // are written and used for tickets.
            _courseFilter.FilterQuestionsByTagsForEachTopic(dom.Topics, doc.Topics);

            CreateCourse(sources, dom, info, generator, encrypted, output);
        }

        #endregion

        #region Create Tests Methods

        /// <summary>
        /// Writes a normative test from an aggregatable facade as a new encrypted package with a
        /// fresh id, version, timestamp and parent node; tickets draw question ids per topic using
        /// each topic's percent.
        /// </summary>
        public virtual TestGenerationResult GenerateTest(AggregatableNormativeTestFacade facade, string output, 
            ITicketGenerator<TopicDto, Guid, TicketDto> generator)
        {
            if (String.IsNullOrEmpty(facade.Name))
                throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output))
                throw new ArgumentException("output must be not empty and not null");

            // A missing code is stored as an empty string; the source is always GeneratedByUser
            // and the type always Course.
            CourseInfo info = new CourseInfo(facade.NewUniqueId, facade.NewVersion, DateTime.Now, facade.Code ?? string.Empty, facade.Name,
                CourseSource.GeneratedByUser, CourseType.Course, new[] {facade.ParentNode}, false);

            TestGenerationResult result = new TestGenerationResult
            {
                CourseInfo = info, 
                QuestionsCount = 0
            };
            using (ICoursePackageWriter writer = CreateWriter(output, true, true))
            {
                writer.WriteObject(PackagePartitionType.Main, "/.info", info);

                // Unlike the ticket-first variants, all facade questions are written in facade
                // order, and each new id is added to its topic.
                foreach (AggregatableQuestion question in facade.Questions)
                {
                    QuestionDto questionDto = question.WriteRemappedQuestion(writer);
                    question.Topic.NewTopic.Questions.Add(questionDto.Id);
                    result.QuestionsCount++;
                }
                // Every new topic is written, even one that received no questions.
                foreach (AggregatableTopic topic in facade.NewTopics)
                {
                    topic.WriteRemappedTopic(writer);
                }

                writer.FinalizePartition(PackagePartitionType.Main);

                writer.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());

                using (Stream generatorDocument = generator.OpenGeneratorDocument())
                {
                    if (generatorDocument != null)
                        writer.WriteStream(PackagePartitionType.Tickets, generatorDocument, "/.bgen");
                }

                try
                {
                    // The question id lists filled above are the dictionary keys, so the writing
                    // must come first. Each topic must be an AggregatableNormativeTestTopic or the
                    // cast throws.
                    foreach (TicketDto ticket in generator.GenerateTickets(facade.NewTopics.ToDictionary(k => (IEnumerable<Guid>)k.NewTopic.Questions,
                        v => new QuestionGroupInfo {Value = ((AggregatableNormativeTestTopic)v).Percent, OwnerName = v.NewTopic.Name}), false))
                    {
                        writer.WriteObject(PackagePartitionType.Tickets, "/" + ticket.Id, ticket);
                    }
                }
                catch (NotEnoughQuestionsForGroupException ex)
                {
                    if (String.IsNullOrEmpty(ex.OwnerName))
                        throw ex;
                    else
                        throw new NotEnoughTopicQuestionsException(ex.OwnerName);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a test from several courses: each course facade contributes its questions at its
        /// own percent, and the course name becomes the group owner used in shortage messages.
        /// </summary>
        public virtual TestGenerationResult GenerateTest(CourseBasedTest test, string output, ITicketGenerator<AggregatableFacade,
            AggregatableQuestion, AggregationCourseTicket> generator)
        {
            if (String.IsNullOrEmpty(test.Name))
                throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output))
                throw new ArgumentException("output must be not empty and not null");

            // One group per source course; ToDictionary throws on duplicate keys, so each facade
            // must give a distinct Questions instance.
            Dictionary<IEnumerable<AggregatableQuestion>, QuestionGroupInfo> distribution =
                test.Facades.ToDictionary(k => k.Questions,
                    v => new QuestionGroupInfo {Value = v.Percent, OwnerName = v.RealFacade.CourseInfo.Name});
          
            // Tickets are generated before the writer exists, so a shortage fails without creating
            // the output file.
            List<AggregationCourseTicket> tickets = GenerateTickets(generator, distribution).ToList();

            CourseInfo info = new CourseInfo(test.Id, test.Version, DateTime.Now, string.Empty, test.Name,
                CourseSource.GeneratedByUser, CourseType.Course, new[] { test.ParentNode }, false);

            // Ordering and renumbering follow the same scheme as the aggregatable GenerateTickets:
            // sort by title after the number, then number topics from 1.
            List<AggregatableQuestion> questions = tickets
                .SelectMany(t => t.Questions)
                .OrderBy(q => TopicNameRegex.Match(q.Topic.NewTopic.Name).Groups[3].Value).ToList();

            TestGenerationResult result = new TestGenerationResult
            {
                CourseInfo = info, 
                QuestionsCount = 0
            };
            // The package is always encrypted; only distinct ticket questions and the topics that
            // own them are written.
            using (ICoursePackageWriter writer = CreateWriter(output, true, true))
            {
                writer.WriteObject(PackagePartitionType.Main, "/.info", info);

                foreach (AggregatableQuestion question in questions.Distinct())
                {
                    QuestionDto questionDto = question.WriteRemappedQuestion(writer);
                    question.Topic.NewTopic.Questions.Add(questionDto.Id);
                    result.QuestionsCount++;
                }

                int topicCounter = 1;
                foreach (AggregatableTopic topic in questions.Select(q => q.Topic).Distinct())
                {
                    Match match = TopicNameRegex.Match(topic.NewTopic.Name);
                    if (match.Success)
                    {
                        topic.NewTopic.Name = String.Format("{0}{1}{2}", match.Groups[1].Value, topicCounter++, match.Groups[3].Value);
                    }
                    topic.WriteRemappedTopic(writer);
                }

                writer.FinalizePartition(PackagePartitionType.Main);

                writer.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());

                using (Stream generatorDocument = generator.OpenGeneratorDocument())
                {
                    if (generatorDocument != null)
                        writer.WriteStream(PackagePartitionType.Tickets, generatorDocument, "/.bgen");
                }

                foreach (AggregationCourseTicket ticket in tickets)
                    ticket.WriteTicketStub(writer);
            }
            return result;
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// Passing null as the crypto service is how an unencrypted package is requested.
        /// </summary>
        protected virtual ICoursePackageWriter CreateWriter(string fileName, bool encrypted, bool createNew)
        {
            return new EcpCoursePackageWriter(fileName, encrypted ? _service : null, createNew);
        }

        /// <summary>
        /// Used only for reading "/.info" of unencrypted packages.
        /// </summary>
        protected virtual ICoursePackageReader CreateReaderWithNoEncryptionCryptoService(string fileName)
        {
            return new EcpCoursePackageReader(fileName, new NoEncryptionCryptoService());
        }

        //--------
        // fixed img
        //--------
        protected virtual string ImgMatchEvaluator(Match m, string prefix)
        {
            // The matched tag must parse as XML on its own, so a tag like "<img src=x>" that is
            // not self-closed makes XElement.Parse throw.
            var node = XElement.Parse(m.ToString());
            var attribute = node.Attribute(XName.Get("src"));

            // Keeps only the last path segment: src "media/a/pic.png" with prefix
            // "/QuestionImages/Q/3/" becomes "/QuestionImages/Q/3/pic.png".
            string scr = prefix + attribute.Value.Split('/').Last();


            attribute.SetValue(scr);

            return node.ToString();
        }

        /// <summary>
        /// Rewrites every matched img tag; text without img tags comes back unchanged.
        /// </summary>
        protected virtual string FixImgLinks(string originalText, string prefix)
        {
            return FilterImg.Replace(originalText, m => ImgMatchEvaluator(m, prefix));
        }

        /// <summary>
        /// Changes the answer objects in place and returns the same array, so the caller's answers
        /// are changed too.
        /// </summary>
        protected virtual CourseQuestionAnswer[] FixAnswersImgLinks(CourseQuestionAnswer[] answers, string prefix)
        {
            foreach (CourseQuestionAnswer answer in answers)
            {
                answer.Text = FixImgLinks(answer.Text, prefix);
            }
            return answers;
        }

        //----------
        // Create Question Stub
        //----------
        protected virtual QuestionDto CreateQuestionStub(CourseQuestion q, int version, bool preprocess)
        {
            // Per-question, per-version image folder, e.g. id Q and version 3 give
            // "/QuestionImages/Q/3/".
            string qPath = $"/QuestionImages/{q.Id}/{version}/";
            // Images and Tags are assigned from the question as they are; only the text fields are
            // rewritten when preprocessing.
            QuestionDto d = new QuestionDto
            {
                Id = q.Id,
                Answers = preprocess ? FixAnswersImgLinks(q.Answers, qPath) : q.Answers,
                AnswerType = q.AnswerType,
                Help = preprocess ? FixImgLinks(q.Help, qPath) : q.Help,
                Text = preprocess ? FixImgLinks(q.Text, qPath) : q.Text,
                Topic = q.Topic.Id,
                Images = q.Images,
                Tags = q.Tags,
                QuestionMainImg = preprocess ? FixImgLinks(q.QuestionMainImg, qPath) : q.QuestionMainImg
            };

            return d;
        }

        //---------
        // Writers
        //---------

        protected virtual int WriteQuestions(ICoursePackageWriter writer, IEnumerable<CourseQuestion> questions, int version, bool preprocess)
        {
            // Returns how many questions were written; CreateCourse uses zero to skip the Tickets
            // partition.
            int questionCount = 0;
            foreach (CourseQuestion q in questions)
            {
                string qPath = "/questions/" + q.Id;

                writer.WriteObject(PackagePartitionType.Main, qPath, CreateQuestionStub(q, version, preprocess));

                questionCount++;
            }
            return questionCount;
        }

        /// <summary>
        /// Writes one TopicDto per topic holding only the ids of its questions, SCORMs, documents,
        /// PDFs and trainings, plus a count of interactive modules.
        /// </summary>
        protected virtual void WriteTopics(ICoursePackageWriter writer, IEnumerable<CourseTopic> topics, 
            Dictionary<string, TrainingData> trainingsDataByCode)
        {
            foreach (CourseTopic t in topics)
            {
                string path = "/topics/" + t.Id;
                // Counts each training of a referenced code once, plus once more when it has a
                // SCORM: 3 trainings, 2 with SCORM, give 5.
                var countOfInteractiveModules = 0;
                foreach (var topicTraining in t.Trainings)
                {
                    // Codes missing from the dictionary add nothing to the count.
                    if (trainingsDataByCode.TryGetValue(topicTraining.Code, out TrainingData trainingData))
                    {
                        countOfInteractiveModules += trainingData.Trainings.Count();
                        countOfInteractiveModules += trainingData.Trainings.Where(tr => tr.Scorm != null).Count();
                    }
                }

                writer.WriteObject(PackagePartitionType.Main, path, new TopicDto
                {
                    Id = t.Id, 
                    Name = t.Name, 
                    Description = t.Description,
                    Questions = t.Questions.Select(u => u.Id).ToList(), 
                    Scorms = t.Scorms.Select(u => u.Id).ToList(),
                    Documents = t.Documents.Select(u => u.Id).ToList(), 
                    PdfDocuments = t.PdfDocuments.Select(u => u.Id).ToList(), 
                    Trainings = t.Trainings.Select(u => u.Id).ToList(),
                    TrainingInteractiveModulesCount = countOfInteractiveModules
                });
            }
        }

        /// <summary>
        /// Renders a docx into body HTML and heading HTML via temp files and stores whichever of
        /// the two paths are non-null; images go under imagesFolder.
        /// </summary>
        protected virtual void WriteDoc(ICoursePackageWriter writer, DocxDocument doc, string imagesFolder, string bodyPath,
            string headingPath)
        {
            // Random GUID names keep concurrent calls from clashing in the shared temp folder.
            string path = Path.GetTempPath();
            string tempProcessingHeadingFile = Path.Combine(path, Guid.NewGuid() + ".html");
            string tempProcessingBodyFile = Path.Combine(path, Guid.NewGuid() + ".html");

            try
            {
                int anchorCounter = 0;
                // All four streams are disposed, and so flushed, before WriteFile reads the temp
                // files; writing the files inside these usings could miss buffered text.
                using (FileStream headingStream = new FileStream(tempProcessingHeadingFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    using (StreamWriter headingStreamWriter = new StreamWriter(headingStream))
                    {
                        using (FileStream bodyStream = new FileStream(tempProcessingBodyFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                        {
                            using (StreamWriter bodyStreamWriter = new StreamWriter(bodyStream))
                            {
                                RecursiveWriteDocument(writer, imagesFolder, doc.EnumerateTree(), bodyStreamWriter,
                                    headingStreamWriter, ref anchorCounter);
                            }
                        }
                    }
                }
                // A null target path means that part is rendered but discarded.
                if (bodyPath != null)
                {
                    writer.WriteFile(PackagePartitionType.Main, tempProcessingBodyFile, bodyPath);
                }

                if (headingPath != null)
                {
                    writer.WriteFile(PackagePartitionType.Main, tempProcessingHeadingFile, headingPath);
                }
            }
            finally
            {
                // Temp files are removed whether or not writing succeeded.
                if (File.Exists(tempProcessingHeadingFile))
                    File.Delete(tempProcessingHeadingFile);

                if (File.Exists(tempProcessingBodyFile))
                    File.Delete(tempProcessingBodyFile);
            }
        }

        /// <summary>
        /// Stores only the body of the description docx as "/description/index.html", with its
        /// images under "/description"; sources without a description write nothing.
        /// </summary>
        protected virtual void WriteDescription(ICoursePackageWriter writer, ICourseSourcesInfo courseSources)
        {
            using (DocxDocument descriptionDocx = courseSources.ParseDescription())
            {
                if (descriptionDocx == null)
                    return;

                // The heading path is null, so the table of contents of the description is
                // dropped.
                WriteDoc(writer, descriptionDocx, "/description", "/description/index.html", null);
            }
        }

        /// <summary>
        /// Writes one reference object per document reference, then renders each distinct source
        /// file once into its own data folder.
        /// </summary>
        protected virtual void WriteDocs(ICoursePackageWriter writer, IEnumerable<CourseDocumentReference> docs, ICourseSourcesInfo courseSources)
        {
            foreach (CourseDocumentReference d in docs)
            {
                string dPath = "/docs/" + d.Id;
                // Folder from the file name without extension: "Guide.docx" gives
                // "/docs/data/Guide"; two references to the same file share it.
                string dFolder = string.Join("/", new[]
                {
                    "/docs/data", Path.GetFileNameWithoutExtension(d.FileName)
                });

                writer.WriteObject(PackagePartitionType.Main, dPath, new DocumentReferenceDto
                {
                    Id = d.Id,
                    Name = d.Name,
                    FileName = d.FileName,
                    Directory = dFolder
                });
            }

            // Without sources only the reference objects are written, and they point at folders
            // that get no content.
            if (courseSources == null)
                return;

            // Distinct avoids parsing and writing the same docx twice; files the sources cannot
            // parse are skipped.
            foreach (string fileName in docs.Select(d => d.FileName).Distinct())
            {
                using (DocxDocument doc = courseSources.ParseDocument(fileName))
                {
                    if (doc == null)
                        continue;

                    string dFolder = string.Join("/", new[]
                    {
                        "/docs/data", Path.GetFileNameWithoutExtension(fileName)
                    });

                    WriteDoc(writer, doc, dFolder, dFolder + "/body.html", dFolder + "/head.html");
                }
            }
        }

        /// <summary>
        /// Writes PDF reference objects, then copies each distinct PDF file once into its folder.
        /// </summary>
        protected virtual void WritePdfDocuments(ICoursePackageWriter writer, ICollection<CoursePdfDocumentReference> pdfList,
            ICourseSourcesInfo sources)
        {
            foreach (CoursePdfDocumentReference dbPdf in pdfList)
            {
                string pdfPath = "/pdf/" + dbPdf.Id;
                string pdfFolder = String.Join("/", new[]
                {
                    "/pdf/data", Path.GetFileNameWithoutExtension(dbPdf.FileName)
                });

                writer.WriteObject(PackagePartitionType.Main, pdfPath, new PdfDocumentReferenceDto
                {
                    Id = dbPdf.Id,
                    Name = dbPdf.Name,
                    FileName = dbPdf.FileName,
                    Directory = pdfFolder
                });
            }

            // "Manual.pdf" is stored as "/pdf/data/Manual/Manual.pdf", matching the Directory
            // recorded in the references above.
            foreach (string fileName in pdfList.Select(d => d.FileName).Distinct())
            {
                string pdfFolder = String.Join("/", new[]
                {
                    "/pdf/data", Path.GetFileNameWithoutExtension(fileName)
                });

                using (Stream pdf = sources.FetchPdfStream(fileName))
                {
                    // The name keeps its extension inside the folder, so the reference Directory
                    // plus FileName locates the file.
                    writer.WriteStream(PackagePartitionType.Main, pdf, String.Join("/", new[]
                    {
                        pdfFolder, fileName
                    }));
                }
            }
        }

        /// <summary>
        /// Reads an index page fully and returns a new in-memory copy through temporaryStream in
        /// both cases. The copy is needed because the input has been read to the end, and disposing
        /// the StreamReader also closes it.
        /// </summary>
        private static bool DetectISpringPresentation(Stream indexFileStream, 
            ref Stream temporaryStream)
        {
            // The encoding detected while reading is reused to write the copy, so the text is
            // stored in that encoding.
            using (StreamReader reader = new StreamReader(indexFileStream))
            {
                string data = reader.ReadToEnd(); 

                // Pages without the marker comment are copied unchanged and the method returns
                // false.
                if (!data.Contains("<!-- Created with iSpring -->"))
                {
                    // GetBytes writes no byte order mark, so a BOM the original had is not carried
                    // into the copy.
                    temporaryStream = new MemoryStream(reader.CurrentEncoding.GetBytes(data));
                    return false;
                }

                // Multiline mode makes ^ and $ match per line: every line that holds only
                // "(player);", with optional spaces or tabs and a trailing CR, becomes a call that
                // looks up a connector object through up to 7 parent windows or the opener and
                // registers the player with it.
                string newData = Regex.Replace(data, @"^[ \t]*\(player\);[ \t]*\r?$", 
@"(function(player){(function(player){function findConnector(win){var retries=0;while(!win.ispringPresentationConnector&&win.parent&&win.parent!=win){++retries;if(retries>7)return null;win=win.parent}return win.ispringPresentationConnector}function getConnector(){var api=findConnector(window);if(!api&&window.opener&&typeof window.opener!=""undefined"")api=findConnector(window.opener);return api}var connector=getConnector();if(connector)connector.register(player)})(player)})(player);", RegexOptions.Multiline);
                
                temporaryStream = new MemoryStream(reader.CurrentEncoding.GetBytes(newData));

                return true;
            }
        }

        /// <summary>
        /// Copies SCORM package content for each referenced package code that the sources include,
        /// adapting marked index pages, then writes one reference object per SCORM link.
        /// </summary>
        protected virtual void WriteScorms(ICoursePackageWriter writer, IList<CourseScormReference> scorms,
            ICourseSourcesInfo courseSourcesInfo)
        {
            List<CourseScormReference> referenceList = scorms.ToList();
            List<string> intergationLinks = new List<string>();

            // The package code is the first non-empty link segment: "/pkg1/index.html" and
            // "pkg1/x.html" both give "pkg1", and each code is handled once.
            foreach(string code in scorms
                .Select(s => s.Link.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault())
                .Distinct().ToList())
            {
                // Packages the sources do not know or mark as not included get no content, but
                // their references are still written below.
                IScormSourcesInfo scormInfo = courseSourcesInfo.GetScormInfo(code);
                if (scormInfo != null && scormInfo.IncludeIntoCourse)
                {
                    foreach (IScormEntry entry in scormInfo.GetEntries())
                    {
                        string dPath = string.Join("/", new[]
                        {
                            "/scorms/data", scormInfo.Code, entry.RelativePath
                        });

                        using (Stream entryStream = entry.OpenStream())
                        {
                            Stream temporaryStream = null;

                            // Only entries ending in "index.html" are checked; the && keeps other
                            // entries from being read, so they are written from the original
                            // stream.
                            if (entry.RelativePath.EndsWith("index.html") && 
                                DetectISpringPresentation(entryStream, ref temporaryStream))
                            {
                                // Stored as "/code/path" with forward slashes, e.g.
                                // "/pkg1/res/index.html", for exact comparison with reference
                                // links.
                                intergationLinks.Add("/" + scormInfo.Code + "/" + entry.RelativePath.Replace('\\', '/'));
                            }

                            // temporaryStream is set for every checked index page, so those use
                            // the copy; all other entries use the untouched original stream.
                            writer.WriteStream(PackagePartitionType.Main, temporaryStream ?? entryStream, dPath);
                        }
                    }
                }
            }

            foreach (CourseScormReference d in referenceList)
            {
                string dPath = "/scorms/" + d.Id;

                // The match is exact and uses the link before URL encoding, so a link without a
                // leading slash or with backslashes does not match.
                bool integrateWithISpring = intergationLinks.Contains(d.Link);
                string name = d.Name;

                // A name ending in the marker suffix forces integration, and the suffix is
                // stripped from the stored name.
                if (d.Name.EndsWith(" (iSpring)"))
                {
                    integrateWithISpring = true;
                    name = d.Name.Substring(0, d.Name.Length - " (iSpring)".Length);
                }

                // Encodes each path segment separately so the slashes survive: "/pkg 1/index.html"
                // becomes "/pkg%201/index.html".
                string scormLink = d.Link;
                var arr = scormLink.Split('/');
                scormLink = string.Join("/", arr.Select(HttpUtility.UrlPathEncode));

                writer.WriteObject(PackagePartitionType.Main, dPath, new ScormReferenceDto
                {
                    Id = d.Id,
                    Name = name,
                    Link = scormLink,
                    Directory = "/scorms/data",
                    ISpringIntegration = integrateWithISpring,
                    IsResponsive = d.IsResponsive,
                    NotRequireConfirm = d.NotRequireConfirm,
                });
            }
        }

        /// <summary>
        /// Each ticket goes into the Tickets partition at "/" plus its id, holding only its number
        /// and the ids of its questions.
        /// </summary>
        protected virtual void WriteTickets(ICoursePackageWriter writer, IEnumerable<CourseTicket> tickets)
        {
            foreach (CourseTicket ticket in tickets)
            {
                string cPath = "/" + ticket.Id;

                writer.WriteObject(PackagePartitionType.Tickets, cPath, new TicketDto
                {
                    Id = ticket.Id,
                    Number = ticket.Number,
                    Questions = ticket.Questions.Select(u => u.Id).ToList()
                });
            }
        }

        /// <summary>
        /// Resolves each distinct training code by first looking in the course's own training
        /// folder, then in shared storage. Codes found in neither are kept with
        /// IsTrainingIncludeIntoCourse false.
        /// </summary>
        protected virtual Dictionary<string, TrainingData> ReadTrainings(IList<CourseTrainingReference> trainings,
            ICourseSourcesInfo courseSourcesInfo, CourseInfo info)
        {
            var trainingsCodes = trainings.Select(t => t.Code).Distinct().ToList();
            var trainingsDataByCode = new Dictionary<string, TrainingData>();
            foreach (var trainingCode in trainingsCodes)
            {
                var trainingData = new TrainingData
                {
                    IsTrainingIncludeIntoCourse = true
                };
                // A source whose directory does not exist on disk is treated as absent, same as a
                // null source.
                var trainingSource = courseSourcesInfo.GetTrainingInfoFromCourse(info.Code, trainingCode);
                if (trainingSource == null || !Directory.Exists(trainingSource.DirectoryPath))
                {
                    trainingSource = courseSourcesInfo.GetTrainingInfoFromStorage(info.Code, trainingCode);
                    if (trainingSource == null || !Directory.Exists(trainingSource.DirectoryPath))
                    {
                        trainingData.IsTrainingIncludeIntoCourse = false;
                    }
                }

                // Only found trainings are read and mapped to DTOs; exercise paths are resolved
                // against the source's exercises workspace.
                if (trainingData.IsTrainingIncludeIntoCourse)
                {
                    var trainingReader = new TrainingReader();
                    IDictionary<TrainingFromSource, ICollection<ExerciseDto>> trainingsSources =
                        trainingReader.ReadTrainingFromSource(trainingSource);
                    var trainingMapper = new TrainingMapper();
                    trainingData.Trainings = trainingMapper.MapTrainingSourceToDto(trainingsSources,
                        trainingSource.ExercisesWorkspacePath);
                    // The confirmation flag of the whole code is taken from its first mapped
                    // training.
                    trainingData.MaterialNotRequireConfirm = trainingData.Trainings.First().MaterialNotRequireConfirm;
                }
                trainingsDataByCode.Add(trainingCode, trainingData);
            }
            return trainingsDataByCode;
        }

        /// <summary>
        /// Writes the content of each mapped training, then one reference object per course
        /// reference with flags looked up by code, and finally clears the temp directory when the
        /// sources have one.
        /// </summary>
        protected virtual void WriteTrainings(ICoursePackageWriter writer, IList<CourseTrainingReference> trainings,
            Dictionary<string, TrainingData> trainingsDataByCode,
            ICourseSourcesInfo courseSourcesInfo)
        {
            TrainingWriteService trainingWriter = new TrainingWriteService();

            // Content is written per code rather than per reference, so a training referenced from
            // several topics is written once.
            foreach (var trainingData in trainingsDataByCode)
            {
                foreach (var training in trainingData.Value.Trainings)
                {
                    trainingWriter.Write(training, writer);
                }
            }

            // The indexer requires every reference code to be in the dictionary, which holds
            // because ReadTrainings was given these same references.
            foreach (CourseTrainingReference d in trainings)
            {
                string dPath = "/trainings/" + d.Id;

                writer.WriteObject(PackagePartitionType.Main, dPath, new CourseTrainingReferenceDto
                {
                    Id = d.Id,
                    Code = d.Code,
                    IsTrainingIncludeIntoCourse = trainingsDataByCode[d.Code].IsTrainingIncludeIntoCourse,
                    MaterialNotRequireConfirm = trainingsDataByCode[d.Code].MaterialNotRequireConfirm
                });
            }

            // Cleared only after all training content has been written into the package.
            if (courseSourcesInfo is ICourseSourcesInfoWithTempDirectory tempSource)
            {
                tempSource.ClearTempDirectory();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks the document tree, writing section HTML to wholeText, a nested list of links to
        /// wholeHeading, and image data into the package under basePath.
        /// </summary>
        private static void RecursiveWriteDocument(ICoursePackageWriter writer, string basePath, IEnumerable<DocumentElement> collection, TextWriter wholeText, TextWriter wholeHeading, ref int anchorCounter)
        {

            // Each recursion level opens its own list on the first linkable heading, so
            // sub-headings become a nested list inside the parent's item.
            bool listStarted = false;

            foreach (DocumentElement element in collection)
            {
                DocumentStructureElement se = element as DocumentStructureElement;
                if (se == null)
                {
                    // Images are copied into the package and skipped in the text; other
                    // non-structure elements are ignored.
                    DocumentImageReference ire = element as DocumentImageReference;
                    if (ire != null)
                    {
                        using (Stream reader = ire.OpenStream())
                        {
                            // A leading slash is trimmed from the image name: basePath
                            // "/description" and name "/media/img1.png" give
                            // "/description/media/img1.png".
                            writer.WriteStream(PackagePartitionType.Main, reader,
                                basePath + "/" + ire.Name.TrimStart('/'));
                        }
                    }
                    continue;
                }

                string text = se.GetHtml();

                // Text outside or before the structure goes to the body only and gets no anchor or
                // list item.
                if (se.Type == DocumentStructureElementType.OutsideStructure ||
                    se.Type == DocumentStructureElementType.BeforeStructure)
                {
                    // Файл - текст
                    wholeText.Write(text);
                }
                else if (se is DocumentStructureHeadingElement)
                {
                    // Шапка - шапка + текст

                    DocumentStructureHeadingElement she = (DocumentStructureHeadingElement)se;

                    // Headings without a visible name still have their text written but get no
                    // list item or anchor.
                    bool allowToLink = !string.IsNullOrWhiteSpace(she.Name);

                    // The counter is passed by ref and grows for every heading, linkable or not,
                    // so anchors stay unique across the whole document though their numbers may
                    // skip.
                    anchorCounter++;

                    if (she.Type == DocumentStructureElementType.Structure && allowToLink)
                    {
                        if (!listStarted)
                        {
                            wholeHeading.Write("<ul>");
                            listStarted = true;
                        }

                        // Each item's class carries the outline level, and its link points at the
                        // anchor written into the body just below.
                        wholeHeading.Write("<li class=\"level-{0}\"><a href=\"#a{1}\">{2}</a>", she.OutlineLevel,
                            anchorCounter,
                            she.Name);
                        // The anchor goes right before the heading's HTML, so the link lands at
                        // the start of the section.
                        wholeText.Write("<a id=\"a{0}\"></a>", anchorCounter);
                    }

                    wholeText.Write(text);


                    // Children are written before the item is closed, so their list ends up inside
                    // this item.
                    RecursiveWriteDocument(writer, basePath, she.EnumerateSubTree(), wholeText, wholeHeading, ref anchorCounter);

                    // Closes the item only when one was opened, using the same condition as above.
                    if (she.Type == DocumentStructureElementType.Structure && allowToLink)
                        wholeHeading.Write("</li>");
                }
            }

            // A level that had no linkable heading writes no list tags at all.
            if (listStarted)
                wholeHeading.Write("</ul>");
        }

        /// <summary>
        /// Recursively copies every file of a directory tree as its stored bytes, keeping the
        /// original paths.
        /// </summary>
        private void WriteDirectory(PackageDirectory dir, ICoursePackageWriter writer)
        {
            foreach (PackageFile file in dir.Members.OfType<PackageFile>())
            {
                using (Stream stream = file.OpenPurePart())
                {
                    writer.WritePureStream(PackagePartitionType.Main, stream, file.Path);
                }
            }

            foreach (PackageDirectory directory in dir.Members.OfType<PackageDirectory>())
            {
                WriteDirectory(directory, writer);
            }
        }

        /// <summary>
        /// Reads every question object in the directory, skipping files whose names start with a
        /// dot, applies the new version to its images and writes it back at "/questions/" plus its
        /// id.
        /// </summary>
        private void WriteQuestions(PackageDirectory questionDir, ICoursePackageWriter writer, int newVersion)
        {
            // ToList reads all questions from the old package before any of them is written to the
            // new one.
            foreach (QuestionDto question in questionDir.Members.OfType<PackageFile>()
                .Where(f => !f.Name.StartsWith(".")).Select(f => f.AsObject<QuestionDto>())
                .ToList())
            {
                AggregatableQuestion.SetNewVersionToQuestionImages(question, newVersion);
                
                writer.WriteObject(PackagePartitionType.Main, "/questions/" + question.Id, question);
            }
        }
        #endregion
    }
}
