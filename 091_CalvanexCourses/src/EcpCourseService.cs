/*
 * Builds course packages, and regenerates or disables exam tickets inside packages that already
 * exist. CreateCourse parses the sources and writes the course partition in a fixed order: info,
 * description, original source, topics, questions, documents, then SCORM content. It finalizes
 * that partition before writing the tickets partition, and the GenerateTest overloads keep the
 * same two-partition order for questions remapped from other courses. Each document is rendered by
 * a recursive walk into two temporary HTML files, one for body text and one for a linked outline,
 * and both are then copied into the package. Ticket operations first load the package through the
 * repository, then either write new ticket objects or set one byte per ticket in the file.
 */
namespace Calvanex.Courses
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using Calvanex.Courses.Aggregation;
    using Calvanex.Docx;
    using Calvanex.Docx.DocumentStructure;
    using Calvanex.Courses.Package;
    using Calvanex.Courses.Stubs;
    using Calvanex.Courses.Tickets;
    using Calvanex.Courses.Xml;
    using Calvanex.Courses.Security;
    using JALNOTIX.Core.Logging;

    /// <summary>
    /// Every package write goes through CreateWriter and the read in GetInfo goes through
    /// CreateReader, so a subclass can swap the package type by overriding those two; the ticket
    /// deletion methods open the file directly instead.
    /// </summary>
    public class EcpCourseService : ICourseService
    {
        /// <summary>
        /// Lazy pattern: each match runs from "&lt;img" to the first following "&gt;", with a
        /// preceding "/" included, so one match covers exactly one tag.
        /// </summary>
        private static Regex _filterImg;
        private static log4net.ILog _log;
        /// <summary>
        /// Handed to every package reader and writer this class creates.
        /// </summary>
        private ICryptoService _service;
        /// <summary>
        /// Used only by the ticket methods, to open a written package and read its tickets
        /// directory or topics.
        /// </summary>
        private Calvanex.Core.IMaterialRepository<ICourseFacade> _courseRepository;

        static EcpCourseService()
        {
            _filterImg = new Regex("<img(.*?)/?>");
            _log = Log.CreateLogger("ecp-service");
        }

        public EcpCourseService(ICryptoService service, Calvanex.Core.IMaterialRepository<ICourseFacade> courseRepository)
        {
            _service = service;
            _courseRepository = courseRepository;
        }

        /// <summary>
        /// createNew is true when a package is built from scratch and false in GenerateTickets,
        /// which writes into the package it has just loaded from fileName.
        /// </summary>
        protected virtual ICoursePackageWriter CreateWriter(string fileName, bool createNew)
        {
            return new EcpCoursePackageWriter(fileName, _service, createNew, true);
        }

        protected virtual ICoursePackageReader CreateReader(string fileName)
        {
            return new EcpCoursePackageReader(fileName, _service);
        }

        /// <summary>
        /// Rewrites one img tag so that its src keeps only the last path segment, placed behind the
        /// prefix. For example, src "media/pic.png" with prefix "/QuestionImages/&lt;id&gt;/3/"
        /// becomes "/QuestionImages/&lt;id&gt;/3/pic.png". The tag is parsed as XML, so it has to
        /// be well-formed (self-closing) and carry a src attribute, or parsing or the attribute
        /// access throws.
        /// </summary>
        protected virtual string ImgMatchEvaluator(Match m, string prefix)
        {
            XElement e = XElement.Parse(m.ToString());
            XAttribute imgLink = e.Attribute(XName.Get("src"));
            string newval = prefix + imgLink.Value.Split(new[] { '/' }).Last();
            imgLink.SetValue(newval);
            return e.ToString();
        }

        /// <summary>
        /// Applies ImgMatchEvaluator to each img tag in the text; text without img tags comes back
        /// unchanged, and a null text makes Regex.Replace throw.
        /// </summary>
        protected virtual string FixImgLinks(string originalText, string prefix)
        {
            return _filterImg.Replace(originalText, m => ImgMatchEvaluator(m, prefix));
        }

        /// <summary>
        /// Changes each answer's Text in place and returns the same array, so the question's own
        /// answers are rewritten rather than copies of them.
        /// </summary>
        protected virtual CourseQuestionAnswer[] FixAnswersImgLinks(CourseQuestionAnswer[] answers, string prefix)
        {
            foreach (CourseQuestionAnswer answer in answers)
                answer.Text = FixImgLinks(answer.Text, prefix);

            return answers;
        }

        /// <summary>
        /// The prefix ties image links to the question id and the course version, e.g.
        /// "/QuestionImages/&lt;id&gt;/2/" for version 2. With preprocess false, all texts pass
        /// through untouched. Images is copied into a new dictionary so that later changes to the
        /// stub's map do not reach the question. Topic is stored as the topic id only.
        /// </summary>
        protected virtual QuestionStub CreateQuestionStub(CourseQuestion q, int version, bool preprocess)
        {
            string prefix = String.Format("/QuestionImages/{0}/{1}/", q.Id, version);
            return new QuestionStub()
            {
                Id = q.Id,
                Answers = preprocess ? FixAnswersImgLinks(q.Answers, prefix) : q.Answers,
                AnswerType = q.AnswerType,
                Help = preprocess ? FixImgLinks(q.Help, prefix) : q.Help,
                Text = preprocess ? FixImgLinks(q.Text, prefix) : q.Text,
                Topic = q.Topic.Id,
                Images = q.Images == null ? null : new Dictionary<string, string>(q.Images)
            };
        }
        /// <summary>
        /// Stores each question under "/questions/&lt;id&gt;" in the course partition and returns
        /// how many were written; CreateCourse skips ticket generation when this count is zero.
        /// </summary>
        protected virtual int WriteQuestions(ICoursePackageWriter writer, IEnumerable<CourseQuestion> questions, int version, bool preprocess)
        {
            string basePath = "/questions/";
            int questionCounter = 0;
            foreach (CourseQuestion q in questions)
            {
                string qpath = basePath + q.Id.ToString();

                writer.WriteObject(PackagePartitionType.Course, qpath, CreateQuestionStub(q, version, preprocess));
                questionCounter++;
            }

            return questionCounter;
        }
        /// <summary>
        /// Topic stubs hold only the ids of their questions, SCORM packages and documents; the
        /// referenced objects are written separately under their own paths.
        /// </summary>
        protected virtual void WriteTopics(ICoursePackageWriter writer, IEnumerable<CourseTopic> topics)
        {
			_log.Info("Writing topics");
            string basePath = "/topics/";

            foreach (CourseTopic t in topics)
            {
                string tpath = basePath + t.Id.ToString();
                writer.WriteObject(PackagePartitionType.Course, tpath, new TopicStub
                {
                    Id = t.Id,
                    Name = t.Name,
                    Description = t.Description,
                    Questions = t.Questions.Select(u => u.Id).ToList(),
                    Scorms = t.Scorms.Select(u => u.Id).ToList(),
                    Documents = t.Documents.Select(u => u.Id).ToList()
                });
            }
			_log.Info("Writing topics successfull");
        }

        #region docs
        /// <summary>
        /// Renders one document into a body file and an outline file, and writes its images under
        /// imagesFolder as the walk meets them. The writers must be disposed, which flushes and
        /// closes the exclusively opened temp files, before WriteFile reads them; that is why the
        /// copy comes after the using blocks. A null bodyPath or headingPath drops that output. The
        /// finally block removes both temp files even when rendering or copying throws.
        /// </summary>
        protected virtual void WriteDoc(ICoursePackageWriter writer, DocxDocument doc, string imagesFolder, string bodyPath, string headingPath)
        {
            string tmp = System.IO.Path.GetTempPath();
            string headingTempFile = System.IO.Path.Combine(tmp, Guid.NewGuid().ToString() + ".html");
            string bodyTempFile = System.IO.Path.Combine(tmp, Guid.NewGuid().ToString() + ".html");

            try
            {
                // Passed by reference through the whole recursion, so anchor ids stay unique
                // across nesting levels within one document.
                int anchorCounter = 0;

                using (System.IO.FileStream headingStream = new System.IO.FileStream(headingTempFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                {
                    using (System.IO.StreamWriter headingWriter = new System.IO.StreamWriter(headingStream))
                    {
                        using (System.IO.FileStream bodyStream = new System.IO.FileStream(bodyTempFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                        {
                            using (System.IO.StreamWriter bodyWriter = new System.IO.StreamWriter(bodyStream))
                            {
                                RecursiveWriteDocument(writer, imagesFolder, doc.EnumerateTree(), bodyWriter, headingWriter, ref anchorCounter);
                            }
                        }
                    }
                }

                if (bodyPath != null) writer.WriteFile(PackagePartitionType.Course, bodyTempFile, bodyPath);
                if (headingPath != null) writer.WriteFile(PackagePartitionType.Course, headingTempFile, headingPath);
            }
            finally
            {
                if (File.Exists(headingTempFile)) File.Delete(headingTempFile);
                if (File.Exists(bodyTempFile)) File.Delete(bodyTempFile);
            }
        }

        /// <summary>
        /// The description gets no outline: headingPath is null, so only "/description/index.html"
        /// and its images under "/description" are stored. A null parse result writes nothing.
        /// </summary>
        protected virtual void WriteDescription(ICoursePackageWriter writer, ICourseSourcesInfo courseSources)
        {
            using (DocxDocument doc = courseSources.ParseDescription())
            {
                if (doc == null) return;
                WriteDoc(writer, doc, "/description", "/description/index.html", null);
            }
        }

        /// <summary>
        /// First writes one stub per reference, with Directory taken from the file name without its
        /// extension, e.g. "Rules.docx" gives "/docs/data/Rules". Then each distinct file name is
        /// parsed only once, so references that share a file share one rendered copy with
        /// "body.html" and "head.html" in that directory. Without sources, only the stubs are
        /// written.
        /// </summary>
        protected virtual void WriteDocs(ICoursePackageWriter writer, IEnumerable<CourseDocumentReference> docs, ICourseSourcesInfo courseSources)
        {
			_log.Info("Writing documents");
            string basePath = "/docs/";
            string dataSource = basePath + "data";

            foreach (CourseDocumentReference r in docs)
            {
                string dpath = basePath + r.Id.ToString();
                string fdir = String.Join("/", dataSource, Path.GetFileNameWithoutExtension(r.FileName));
                writer.WriteObject(PackagePartitionType.Course, dpath, new DocumentReferenceStub { Id = r.Id, Name = r.Name, FileName = r.FileName, Directory = fdir });
            }

            if (courseSources == null) return;

            IEnumerable<string> fileNames = docs.Select(d => d.FileName).Distinct();
            foreach (string docFileName in fileNames)
            {
                using (DocxDocument doc = courseSources.ParseDocument(docFileName))
                {
                    // A file the sources cannot parse is skipped; its stub still names a directory
                    // that receives no content here.
                    if (doc == null)
                    {
                        continue;
                    }

                    string fdir = String.Join("/", dataSource, Path.GetFileNameWithoutExtension(docFileName));
                    WriteDoc(writer, doc, fdir, fdir + "/body.html", fdir + "/head.html");
                }
            }
			_log.Info("Writing successfull");
        }

        /// <summary>
        /// Walks one level of the document tree. Image references become package streams under
        /// basePath, Content and Table elements go straight to the body, and headings write their
        /// own HTML and then recurse into their sub-tree; other elements are skipped. liOpen is
        /// local, so each level opens its own "&lt;ul&gt;" at its first linked heading and closes
        /// it when the call ends. Example: linked heading A holding linked heading B gives
        /// "&lt;ul&gt;&lt;li ...&gt;&lt;a href="#a1"&gt;A&lt;/a&gt;&lt;ul&gt;&lt;li ...&gt;&lt;a
        /// href="#a2"&gt;B&lt;/a&gt;&lt;/li&gt;&lt;/ul&gt;&lt;/li&gt;&lt;/ul&gt;" in the outline.
        /// </summary>
        private void RecursiveWriteDocument(ICoursePackageWriter writer, string basePath, IEnumerable<DocumentElement> collection, System.IO.TextWriter wholeText, System.IO.TextWriter wholeHeading, ref int anchorCounter)
        {
            bool liOpen = false;

            foreach (DocumentElement ie in collection)
            {
                DocumentStructureElement e = ie as DocumentStructureElement;

                if (e == null)
                {
                    DocumentImageReference im = ie as DocumentImageReference;

                    if (im != null)
                    {
                        using (Stream fs = im.OpenStream())
                        {
                            // A leading "/" is trimmed from the image name so the path has a
                            // single separator after basePath.
                            writer.WriteStream(PackagePartitionType.Course, fs, basePath + "/" + im.Name.TrimStart('/'));
                        }
                    }
                }
                else
                {
                    string content = e.GetHtml();

                    if (e.Type == DocumentStructureElementType.Content || e.Type == DocumentStructureElementType.Table)
                    {
                        wholeText.Write(content);
                    }
                    else if (e is DocumentStructureHeadingElement)
                    {
                        DocumentStructureHeadingElement th = (DocumentStructureHeadingElement)e;
                        // Only ParagraphItem headings with a non-blank name get an outline entry
                        // and a body anchor; all other headings are written into the body without
                        // a link.
                        bool writeLink = !String.IsNullOrWhiteSpace(th.Name);

                        // Incremented for every heading, linked or not, so anchor numbers can skip
                        // values, e.g. a1 then a3.
                        anchorCounter++;

                        if (th.Type == DocumentStructureElementType.ParagraphItem && writeLink)
                        {
                            if (!liOpen)
                            {
                                wholeHeading.Write("<ul>");
                                liOpen = true;
                            }

                            wholeHeading.Write("<li class=\"level-{0}\"><a href=\"#a{1}\">{2}</a>", th.OutlineLevel, anchorCounter, th.Name);
                            wholeText.Write("<a id=\"a{0}\"></a>", anchorCounter);
                        }

                        // For linked headings the anchor was written just before this, so
                        // following the link lands at the start of the heading.
                        wholeText.Write(content);

                        // The sub-tree is written before the closing "</li>", which nests child
                        // outline lists inside the parent entry.
                        RecursiveWriteDocument(writer, basePath, th.EnumerateSubTree(), wholeText, wholeHeading, ref anchorCounter);

                        if (th.Type == DocumentStructureElementType.ParagraphItem && writeLink)
                            wholeHeading.Write("</li>");
                    }
                }
            }

            if (liOpen) wholeHeading.Write("</ul>");
        }

        #endregion
        #region scorms

        /// <summary>
        /// Every stub gets the same Directory "/scorms/data". The files themselves land under
        /// "/scorms/data/&lt;code&gt;/&lt;relative path&gt;" and are copied only when sources exist
        /// and IncludeIntoCourse is set; otherwise only the stubs are written.
        /// </summary>
        protected virtual void WriteScorms(ICoursePackageWriter writer, IEnumerable<CourseScormReference> scorms, IScormSourcesInfo sources)
        {
			_log.Info("Writing scorms");
            string basePath = "/scorms/";
            string dataSource = basePath + "data";

            foreach (CourseScormReference r in scorms)
            {
                string spath = basePath + r.Id.ToString();
                writer.WriteObject(PackagePartitionType.Course, spath, new ScormReferenceStub
                {
                    Id = r.Id,
                    Name = r.Name,
                    Link = r.Link,
                    Directory = dataSource
                });
            }

            if (sources != null && sources.IncludeIntoCourse)
            {
                foreach (IScormEntry entry in sources.GetEntries())
                {
                    string newFile = dataSource + "/" + sources.Code + "/" + entry.RelativePath;
                    using (Stream sourceStream = entry.OpenStream())
                        writer.WriteStream(PackagePartitionType.Course, sourceStream, newFile);
                }
            }
			_log.Info("Writing scorms successfull");
        }

        #endregion

        /// <summary>
        /// Ticket stubs go to "/&lt;id&gt;" in the Tickets partition and keep only their question
        /// ids.
        /// </summary>
        protected virtual void WriteTickets(ICoursePackageWriter writer, IEnumerable<CourseTicket> tickets)
        {
			_log.Info("Writing tickets");
            string basePath = "/";

            foreach (CourseTicket t in tickets)
            {
                string tpath = basePath + t.Id.ToString();
                writer.WriteObject(PackagePartitionType.Tickets, tpath, new TicketStub()
                {
                    Id = t.Id,
                    Number = t.Number,
                    Questions = t.Questions.Select(u => u.Id).ToList()
                });
            }
			_log.Info("Writing tickets successfull");
        }

        /// <summary>
        /// Returns null for a missing file instead of throwing; otherwise it reads the ".info"
        /// object from the course partition.
        /// </summary>
        protected virtual CourseInfo GetInfo(string fileName)
        {
            if (!File.Exists(fileName)) return null;

            using (ICoursePackageReader reader = CreateReader(fileName))
            {
                PackageDirectory origin = reader.OpenPartition(PackagePartitionType.Course);
                return origin.GetFile(".info").AsObject<CourseInfo>();
            }
        }

        /// <summary>
        /// Disables a ticket in place by overwriting the byte just before the ticket's data offset
        /// with 0, which is what BinaryWriter.Write(false) stores; nothing else in the package
        /// moves. The offset is read while the package is loaded and used only after the facade is
        /// disposed, because the file is then reopened for writing with FileShare.None.
        /// </summary>
        public virtual void DeleteTicket(string path, Guid ticketId)
        {
            int offset;

            using (ICourseFacade facade = _courseRepository.Load(path))
            {
                PackageFile file = facade.TicketsDirectory.GetFile(ticketId.ToString());
                offset = file.Offset - 1; //check is exists flag
            }

            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    fs.Seek(offset, SeekOrigin.Begin);
                    bw.Write(false);
                }
            }
        }

        /// <summary>
        /// Applies the same single-byte write as DeleteTicket to each file directly in the tickets
        /// directory; OfType skips subdirectories. ToList runs the query while the facade is still
        /// open, so the offsets are in hand before the file is opened exclusively.
        /// </summary>
        public virtual void DeleteAllTickets(string path)
        {
            IList<int> offsets;

            using (ICourseFacade facade = _courseRepository.Load(path))
                offsets = facade.TicketsDirectory.Members.OfType<PackageFile>().Select(f => f.Offset - 1).ToList();//check is exists flag

            using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    foreach (int offset in offsets)
                    {
                        fs.Seek(offset, SeekOrigin.Begin);
                        bw.Write(false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds new tickets for an existing package from per-topic weights keyed by topic id.
        /// Each topic's questions are copied into a list while the facade is open, and each list
        /// instance becomes its own dictionary key, so two topics never collide even when their
        /// question sets are equal. The generator type is checked after loading; a generator that
        /// does not produce course tickets raises ArgumentException before any writer is opened.
        /// </summary>
        public virtual void GenerateTickets(string path, ITicketGenerator generator, IDictionary<Guid, double> topicsDistribution)
        {
            if (generator == null) throw new ArgumentNullException("generator");
            if (topicsDistribution == null) throw new ArgumentNullException("topicsDistribution");

            Dictionary<IEnumerable<CourseQuestion>, double> questions;

            using (ICourseFacade facade = _courseRepository.Load(path))
            {
                questions = topicsDistribution.ToDictionary(
                    k => facade.Topics.GetById(k.Key).Questions.ToList() as IEnumerable<CourseQuestion>,
                    v => v.Value);
            }
            ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket> courseTicketGenerator = generator as ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>;
            if (courseTicketGenerator == null) throw new ArgumentException("generator must generate course tickets", "generator");
            // The tickets "/.info" and ticket stubs are written through a writer created with
            // createNew false.
            using (ICoursePackageWriter writer = CreateWriter(path, false))
            {


                writer.WriteObject(PackagePartitionType.Tickets, "/.info", courseTicketGenerator.GetInfo());

                WriteTickets(writer, courseTicketGenerator.GenerateTickets(questions));
            }
        }

        /// <summary>
        /// Name and output are checked before any file is created. The queries over dom.Topics are
        /// lazy and run only when each writer enumerates them. The course partition is finalized
        /// before the Tickets partition receives any object.
        /// </summary>
        protected virtual void CreateCourse(ICourseSourcesInfo sources, XmlCourseDom dom, CourseInfo info, ITicketGenerator generator, string output)
        {
            if (String.IsNullOrEmpty(info.Name)) throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output)) throw new ArgumentException("output must be not empty and not null");

            IEnumerable<CourseQuestion> questions = dom.Topics.SelectMany(t => t.Questions);
            IEnumerable<CourseDocumentReference> docs = dom.Topics.SelectMany(t => t.Documents);
            IEnumerable<CourseScormReference> scorms = dom.Topics.SelectMany(t => t.Scorms);

            using (ICoursePackageWriter writer = CreateWriter(output, true))
            {
                writer.WriteObject(PackagePartitionType.Course, "/.info", info);

                WriteDescription(writer, sources);

                using (Stream source = sources.OpenSourceStream())
                {
                    // A source that offers no stream produces no "/.source" entry.
                    if (source != null)
                        writer.WriteStream(PackagePartitionType.Course, source, "/.source");
                }

                WriteTopics(writer, dom.Topics);

                int questionCounter = WriteQuestions(writer, questions, info.Version, true);
                WriteDocs(writer, docs, sources);

                // Only one SCORM source is looked up: its id is the first non-empty segment of the
                // first reference's link, e.g. "abc/index.html" gives "abc". With no SCORM
                // references, or a first link with no segments, the id is null and neither SCORM
                // stubs nor SCORM files are written.
                string scormsId = scorms.Select(s => s.Link.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault()).FirstOrDefault();

                if (scormsId != null)
                    WriteScorms(writer, scorms, sources.GetScormInfo(scormsId));

                writer.FinalizePartition(PackagePartitionType.Course);

                ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket> courseTicketGenerator = generator as ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>;
                // Tickets are written only when the generator produces course tickets and at least
                // one question was written. The self-contained overload passes a null generator,
                // so its packages get no tickets.
                if (courseTicketGenerator != null && questionCounter > 0)
                {
                    writer.WriteObject(PackagePartitionType.Tickets, "/.info", courseTicketGenerator.GetInfo());

                    using (Stream gen = courseTicketGenerator.OpenGeneratorDocument())
                    {
                        if (gen != null) writer.WriteStream(PackagePartitionType.Tickets, gen, "/.bgen");
                    }

                    WriteTickets(writer, courseTicketGenerator.GenerateTickets(dom.Topics));
                }
            }
        }

        /// <summary>
        /// The sources supply both the DOM and the CourseInfo, and the returned info is the one
        /// written as "/.info".
        /// </summary>
        public virtual CourseInfo CreateCourse(ISelfContainedCourseSourcesInfo sources, string output)
        {
            XmlCourseDom dom = sources.ParseCourseXml();
            CourseInfo info = sources.CreateCourseInfo(dom);
            CreateCourse(sources, dom, info, null, output);
            return info;
        }

        /// <summary>
        /// Unlike the self-contained overload, the caller provides the CourseInfo and a generator,
        /// so this path can also write tickets.
        /// </summary>
        public virtual void CreateCourse(ICourseSourcesInfo sources, CourseInfo info, ITicketGenerator generator, string output)
        {
            XmlCourseDom dom = sources.ParseCourseXml();
            CreateCourse(sources, dom, info, generator, output);
        }

        /// <summary>
        /// Builds a test package from questions taken from normative sources, with a fresh course
        /// id and the facade's NewVersion. Each question is written under a remapped id, and that
        /// id is added to its topic's new question list before any topic is written, so the topic
        /// stubs list their questions. Ticket weights come from each topic's Percent; the cast
        /// throws InvalidCastException if a topic in NewTopics is not an
        /// AggregatableNormativeTestTopic.
        /// </summary>
        public virtual CourseInfo GenerateTest(AggregatableNormativeTestFacade facade, string output, SimpleTicketGenerator generator)
        {
            if (String.IsNullOrEmpty(facade.Name)) throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output)) throw new ArgumentException("output must be not empty and not null");

            CourseInfo info = new CourseInfo(Guid.NewGuid(), facade.NewVersion, DateTime.Now, String.Empty, facade.Name, CourseSource.GeneratedFromNormatives, CourseType.Course, new[] { facade.ParentNode });

            using (ICoursePackageWriter writer = CreateWriter(output, true))
            {
                writer.WriteObject(PackagePartitionType.Course, "/.info", info);

                foreach (AggregatableQuestion q in facade.Questions)
                {
                    QuestionStub newQuestion = q.WriteRemappedQuestion(writer);
                    q.Topic.NewTopic.Questions.Add(newQuestion.Id);
                }
                foreach (AggregatableTopic t in facade.NewTopics)
                    t.WriteRemappedTopic(writer);

                writer.FinalizePartition(PackagePartitionType.Course);

                writer.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());
                using (Stream source = generator.OpenGeneratorDocument())
                {
                    if (source != null)
                        writer.WriteStream(PackagePartitionType.Tickets, source, "/.bgen");
                }
                // Keyed by each new topic's question id collection, which the loop above has just
                // filled.
                IEnumerable<TicketStub> tickets = generator.GenerateTickets(facade.NewTopics.ToDictionary<AggregatableTopic, IEnumerable<Guid>, double>(k => k.NewTopic.Questions, v => ((AggregatableNormativeTestTopic)v).Percent));

                foreach (TicketStub t in tickets)
                    writer.WriteObject(PackagePartitionType.Tickets, "/" + t.Id.ToString(), t);
            }

            return info;
        }
        /// <summary>
        /// Tickets are drawn first here, so only questions that appear in some ticket are written,
        /// and only the topics of those questions. Distinct, which uses the question type's own
        /// equality, keeps a question drawn into several tickets from being written more than once.
        /// Each facade's Percent is the weight of its question set.
        /// </summary>
        public virtual CourseInfo GenerateTest(CourseBasedTest test, string output, AggregationTicketsGenerator generator)
        {
            if (String.IsNullOrEmpty(test.Name)) throw new ArgumentException("name must be not empty and not null");
            if (String.IsNullOrEmpty(output)) throw new ArgumentException("output must be not empty and not null");

            Dictionary<IEnumerable<AggregatableQuestion>, double> questions = test.Facades.ToDictionary(
                k => k.Questions,
                v => v.Percent
                );

            List<AggregationCourseTicket> tickets = generator.GenerateTickets(questions).ToList();

            CourseInfo info = new CourseInfo(Guid.NewGuid(), test.Version, DateTime.Now, String.Empty, test.Name, CourseSource.GeneratedByUser, CourseType.Course, new[] { new CourseAreaReference(CourseArea.PersonalGeneratedExamArea, null, (int)DateTime.Now.Ticks) });

            // Lazy, but it runs over the materialized tickets list, so enumerating it twice below
            // yields the same questions.
            IEnumerable<AggregatableQuestion> allQuestions = tickets.SelectMany(t => t.Questions);

            using (ICoursePackageWriter writer = CreateWriter(output, true))
            {
                writer.WriteObject(PackagePartitionType.Course, "/.info", info);

                foreach (AggregatableQuestion q in allQuestions.Distinct())
                {
                    QuestionStub newQuestion = q.WriteRemappedQuestion(writer);
                    q.Topic.NewTopic.Questions.Add(newQuestion.Id);
                }
                foreach (AggregatableTopic t in allQuestions.Select(q => q.Topic).Distinct())
                    t.WriteRemappedTopic(writer);

                writer.FinalizePartition(PackagePartitionType.Course);

                writer.WriteObject(PackagePartitionType.Tickets, "/.info", generator.GetInfo());
                using (Stream source = generator.OpenGeneratorDocument())
                {
                    if (source != null)
                        writer.WriteStream(PackagePartitionType.Tickets, source, "/.bgen");
                }

                // Each ticket writes its own stub; unlike WriteTickets, no path is built here.
                foreach (AggregationCourseTicket t in tickets)
                    t.WriteTicketStub(writer);

            }

            return info;
        }
    }
}
