/*
 * Defines the in-memory course parts: tickets and topics that group questions, references to SCORM
 * modules and to HTML documents inside a course package, and the protobuf-serialized answer of a
 * question. Most parts can be built in two ways. One constructor takes a deserialized stub plus
 * the package providers or directory. It keeps the stub's Id and Version and resolves members
 * lazily by GUID through FilterMemberProvider. A public constructor builds a part in code under a
 * fresh Guid at version 0 and wraps plain sequences in EnumerableProvider. File access on the
 * references works only for objects read from a package, because only those hold a package
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;

namespace Calvanex.Courses
{
    using Tickets;
    using Stubs;

    public class CourseTicket : UniqueObject, IQuestionGroup<CourseQuestion>
    {
        /// <summary>
        /// Built from a package stub: keeps the stub's Id and Version, and narrows the course-wide
        /// question provider to the GUIDs the ticket lists, so each question is loaded only when it
        /// is first read.
        /// </summary>
        public CourseTicket(TicketStub ticket, ICourseMemberProvider<CourseQuestion> questions) : base(ticket.Id, ticket.Version)
        {
            this.Number = ticket.Number;
            this.Questions = new FilterMemberProvider<CourseQuestion>(questions, ticket.Questions);
        }

        /// <summary>
        /// Builds a ticket in code under a new Guid at version 0; the given questions keep their
        /// order and are looked up by scanning for a matching Id.
        /// </summary>
        public CourseTicket(int number, IEnumerable<CourseQuestion> questions): base(Guid.NewGuid())
        {
            this.Number = number;
            this.Questions = new EnumerableProvider<CourseQuestion>(questions);
        }

        public int Number { get; protected set; }
        public ICourseMemberProvider<CourseQuestion> Questions { get; protected set; }

        /// <summary>
        /// The group interface sees the provider as a plain sequence, so enumerating it loads every
        /// listed question.
        /// </summary>
        IEnumerable<CourseQuestion> IQuestionGroup<CourseQuestion>.Questions { get { return Questions; } }
    }

    public class CourseTopic : UniqueObject, IQuestionGroup<CourseQuestion>
    {
        internal CourseTopic(Guid id, int version) : base(id, version) { }

        /// <summary>
        /// Each of the five member kinds is cut from its course-wide provider by the GUID list
        /// stored in the topic stub; TrainingInteractiveModulesCount is filled only on this path
        /// and stays 0 on the others.
        /// </summary>
        public CourseTopic(TopicStub topic, ICourseMemberProvider<CourseQuestion> questions, 
                                                    ICourseMemberProvider<CourseDocumentReference> documents,
                                                    ICourseMemberProvider<CourseScormReference> scorms,
                                                    ICourseMemberProvider<CoursePdfDocumentReference> pdfDocuments,
                                                    ICourseMemberProvider<CourseTrainingReference> trainings) : this(topic.Id, topic.Version)
        {
            this.Name = topic.Name;
            this.Description = topic.Description;
            this.Questions = new FilterMemberProvider<CourseQuestion>(questions, topic.Questions);
            this.Documents = new FilterMemberProvider<CourseDocumentReference>(documents, topic.Documents);
            this.Scorms = new FilterMemberProvider<CourseScormReference>(scorms, topic.Scorms);
            this.PdfDocuments = new FilterMemberProvider<CoursePdfDocumentReference>(pdfDocuments, topic.PdfDocuments);
            this.Trainings = new FilterMemberProvider<CourseTrainingReference>(trainings, topic.Trainings);
            this.TrainingInteractiveModulesCount = topic.TrainingInteractiveModulesCount;
        }

        /// <summary>
        /// Builds a topic in code under a new Guid at version 0; the PDF and training providers are
        /// given empty arrays so they are never null.
        /// </summary>
        public CourseTopic(string name, string description, IEnumerable<CourseQuestion> questions, IEnumerable<CourseDocumentReference> documents, IEnumerable<CourseScormReference> scorms):base(Guid.NewGuid())
        {
            this.Name = name;
            this.Description = description;
            this.Questions = new EnumerableProvider<CourseQuestion>(questions);
            this.Documents = new EnumerableProvider<CourseDocumentReference>(documents);
            this.Scorms = new EnumerableProvider<CourseScormReference>(scorms);
            this.PdfDocuments = new EnumerableProvider<CoursePdfDocumentReference>(new CoursePdfDocumentReference[0]);
            this.Trainings = new EnumerableProvider<CourseTrainingReference>(new CourseTrainingReference[0]);
        }

        /// <summary>
        /// Runs the five-list constructor first, then replaces its empty PDF and training providers
        /// with the given sequences.
        /// </summary>
        public CourseTopic(string name, string description, IEnumerable<CourseQuestion> questions, IEnumerable<CourseDocumentReference> documents, IEnumerable<CoursePdfDocumentReference> pdfDocuments, IEnumerable<CourseScormReference> scorms, IEnumerable<CourseTrainingReference> trainings)
            : this(name, description, questions, documents, scorms)
        {
            this.PdfDocuments = new EnumerableProvider<CoursePdfDocumentReference>(pdfDocuments);
            this.Trainings = new EnumerableProvider<CourseTrainingReference>(trainings);
        }

        public virtual string Name { get; protected set; }
        public virtual string Description { get; protected set; }
        public virtual ICourseMemberProvider<CourseQuestion> Questions { get; protected internal set; }
        public virtual ICourseMemberProvider<CourseDocumentReference> Documents { get; protected set; }
        public virtual ICourseMemberProvider<CourseScormReference> Scorms { get; protected set; }
        public virtual ICourseMemberProvider<CoursePdfDocumentReference> PdfDocuments { get; protected set; }
        public virtual ICourseMemberProvider<CourseTrainingReference> Trainings { get; protected set; }
        public virtual int TrainingInteractiveModulesCount { get; protected set; }

        IEnumerable<CourseQuestion> IQuestionGroup<CourseQuestion>.Questions { get { return Questions; } }
    }


    /// <summary>
    /// Points at a SCORM module; only references read from a package hold the directory its files
    /// are opened from.
    /// </summary>
    public class CourseScormReference : UniqueObject
    {
        private Package.PackageDirectory _scormsDirectory;
        private CourseSource _source;
        private Guid _courseId;

        public CourseScormReference(string name, string link): base(Guid.NewGuid())
        {
            this.Name = name;
            this.Link = link;
        }

        public CourseScormReference(string name, string link, bool isResponsive, bool notRequireConfirm) : this(name, link)
        {
            this.IsResponsive = isResponsive;
            this.NotRequireConfirm = notRequireConfirm;
        }

        internal CourseScormReference(ScormReferenceStub scormReference, Package.PackageDirectory directory, CourseSource source, Guid courseId):base(scormReference.Id, scormReference.Version)
        {
            this.Name = scormReference.Name;
            this.Link = scormReference.Link;
            _scormsDirectory = directory;
            _source = source;
            _courseId = courseId;

        }

        public string Name { get; protected set; }

        public string Link { get; protected set; }

        /// <summary>
        /// How the module is played, as the course source says (written into the package's SCORM
        /// reference).
        /// </summary>
        public bool IsResponsive { get; protected set; }

        public bool NotRequireConfirm { get; protected set; }

        /// <summary>
        /// Throws InvalidOperationException for a reference built in code, returns null when the
        /// directory has no file of that name, and otherwise opens the file.
        /// </summary>
        public Stream OpenFile(string fileName)
        {
            if (_scormsDirectory == null)
                throw new InvalidOperationException("Available only for objects rad from course");

            var file = _scormsDirectory.GetFile(fileName);
            if (file == null)
                return null;
            return file.Open();
        }
    }

    /// <summary>
    /// Serialized with protobuf-net under member numbers 1 to 3; Text can also be changed from
    /// inside the assembly, while Id and IsCorrect are fixed once built.
    /// </summary>
    [ProtoContract]
    public class CourseQuestionAnswer
    {
        private CourseQuestionAnswer() { }

        public CourseQuestionAnswer(int id, string text, bool isCorrect)
        {
            Id = id;
            Text = text;
            IsCorrect = isCorrect;
        }

        [ProtoMember(1)]
        public int Id { get; protected set; }

        [ProtoMember(2)]
        public string Text { get; internal set; }

        [ProtoMember(3)]
        public bool IsCorrect { get; protected set; }
    }

    /// <summary>
    /// References an HTML document whose parts are stored as head.html and body.html in a package
    /// directory; each is looked up once on first use, and the result, a file or null, is kept by
    /// its Lazy.
    /// </summary>
    public class CourseDocumentReference : UniqueObject
    {
        private Package.PackageDirectory _documentsDirectory;
        private System.Lazy<Package.PackageFile> _heading;
        private System.Lazy<Package.PackageFile> _body;

        public CourseDocumentReference(string name, string fileName): base(Guid.NewGuid())
        {
            this.Name = name;
            this.FileName = fileName;
            // For a reference built in code there is no directory, so forcing either lazy value
            // runs GetFile and raises InvalidOperationException, which HasBody, HasHeading and the
            // Open methods then pass on.
            _heading = new Lazy<Package.PackageFile>(() => GetFile("head.html"));
            _body = new Lazy<Package.PackageFile>(() => GetFile("body.html"));
        }

        internal CourseDocumentReference(Stubs.DocumentReferenceStub documentReference, Package.PackageDirectory directory) : base(documentReference.Id, documentReference.Version)
        {
            _documentsDirectory = directory;
            this.Name = documentReference.Name;
            this.FileName = documentReference.FileName;
            _heading = new Lazy<Package.PackageFile>(() => GetFile("head.html"));
            _body = new Lazy<Package.PackageFile>(() => GetFile("body.html"));
        }

        public string Name { get; protected set; }

        public string FileName { get; protected set; }

        /// <summary>
        /// True only for references read from a package; check it before HasBody, HasHeading or the
        /// Open methods, which all need the directory.
        /// </summary>
        public bool HasFiles
        {
            get { return _documentsDirectory != null; }
        }

        /// <summary>
        /// Virtual, so a subclass can supply files another way; callers in this class treat a null
        /// result as a missing file.
        /// </summary>
        protected virtual Package.PackageFile GetFile(string fileName)
        {
            if (_documentsDirectory == null)
                throw new InvalidOperationException("Available only for objects rad from course");

            return _documentsDirectory.GetFile(fileName);
        }

        public bool HasBody { get { return _body.Value != null; } }
        /// <summary>
        /// A heading file whose Length is below 32 counts as absent, so OpenHeading returns null
        /// for it just as for a missing file.
        /// </summary>
        public bool HasHeading { get { return _heading.Value != null && _heading.Value.Length >= 32; } }

        public Stream OpenBody()
        {
            if (!HasBody)
                return null;
            return _body.Value.Open();
        }

        public Stream OpenHeading()
        {
            if (!HasHeading)
                return null;
            return _heading.Value.Open();
        }

        /// <summary>
        /// Opens any file of the document's directory by name, with the same throw for references
        /// built in code and null for a missing file.
        /// </summary>
        public Stream OpenStream(string fileName)
        {
            var file = GetFile(fileName);
            if (file == null)
                return null;
            return file.Open();
        }
    }

}
