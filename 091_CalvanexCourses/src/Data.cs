/*
 * Defines course data objects and packs a prepared course folder into a package. Questions and
 * topics hold only the Guids of related objects. Those Guids are wrapped in proxies that fetch the
 * real object from a provider on first use. EcpCoursePrepareService writes such folders and cannot
 * read them. EcpPreparedCourseProcessor.Pack reads the folder, stamps the activation number into
 * the course info, writes and finalizes the Course partition, then adds a Tickets partition when a
 * generator document and topics exist.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ProtoBuf;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Courses.Generation.Packages;
using Calvanex.I18N;

namespace Calvanex.Courses
{
	/// <summary>
	/// Protobuf-net contract: members 1 and 2 are wire tags, so renumbering them breaks reading of
	/// data already written.
	/// </summary>
	[ProtoContract]
	public class CourseAreaNodeReference
	{
		/// <summary>
		/// Private parameterless constructor for the serializer, which then fills the properties
		/// through their protected setters.
		/// </summary>
		CourseAreaNodeReference ()
		{}

		public CourseAreaNodeReference (Guid areaId, int order)
		{
			this.CourseAreaNodeId = areaId;
			this.Order = order;
		}

		[global::ProtoBuf.ProtoMember(1)]
		public Guid CourseAreaNodeId {
			get;
			protected set;
		}
		[global::ProtoBuf.ProtoMember(2)]
		public int Order {
			get;
			protected set;
		}
	}

	public class NormativeQuestion : UniqueObject, IQuestion
	{
		/// <summary>
		/// With a non-null provider, each Guid in question.DocumentItems becomes a proxy carrying
		/// the question's version; with a null provider, DocumentItems stays null.
		/// </summary>
		public NormativeQuestion (NormativeQuestionStub question, ICourseMemberProvider<NormativeDocumentItem> items)
			: base (question.Id, question.Version)
		{
			this.Text = question.Text;
			this.Help = question.Help;
			this.AnswerType = question.AnswerType;
			this.Answers = question.Answers;
			this.Images = question.Images;
			if (items!=null)
				DocumentItems = question.DocumentItems.Select (i => new NormativeDocumentItemProxy (i, question.Version, items)).ToArray ();
		}

		public virtual string Text {
			get;
			protected set;
		}

		public virtual string Help {
			get;
			protected set;
		}

		public virtual CourseAnswerType AnswerType {
			get;
			protected set;
		}

		public virtual CourseQuestionAnswer[] Answers {
			get;
			protected set;
		}

		public virtual NormativeDocumentItem[] DocumentItems {
			get;
			private set;
		}

		public IDictionary<string, string> Images {
			get;
			private set;
		}
	}

	/// <summary>
	/// Only id and version reach the base at construction; every other member forwards to the item
	/// that the provider returns.
	/// </summary>
	class NormativeDocumentItemProxy : NormativeDocumentItem
	{
		Lazy<NormativeDocumentItem> _item;

		public NormativeDocumentItemProxy (Guid id, int version, ICourseMemberProvider<NormativeDocumentItem> items)
			: base (id, version)
		{
			// The lookup runs on first member access and its result is reused afterwards, so
			// building many proxies costs no provider calls.
			this._item = new Lazy<NormativeDocumentItem> (()=>items.GetById (id));
		}

		public override Stream OpenText ()
		{
			return _item.Value.OpenText ();
		}

		public override string Number {
			get {
				return _item.Value.Number;
			}
		}

		public override string Name {
			get {
				return _item.Value.Name;
			}
		}

		public override int Order {
			get {
				return _item.Value.Order;
			}
		}

		public override bool HasText {
			get {
				return _item.Value.HasText;
			}
		}

		public override bool HasItems {
			get {
				return _item.Value.HasItems;
			}
		}

		public override bool HasQuestions {
			get {
				return _item.Value.HasQuestions;
			}
		}

		public override ICourseMemberProvider<NormativeQuestion> Questions {
			get {
				return _item.Value.Questions;
			}
		}

		public override ICourseMemberProvider<NormativeDocumentItem> Items {
			get {
				return _item.Value.Items;
			}
		}

		public override NormativeDocumentItem Parent {
			get {
				return _item.Value.Parent;
			}
		}
	}

	/// <summary>
	/// Uses the same deferred lookup as NormativeDocumentItemProxy, going through topics.GetById on
	/// first access.
	/// </summary>
	class CourseTopicProxy : CourseTopic
	{
		Lazy<CourseTopic> _topic;

		public CourseTopicProxy (Guid id, int version, ICourseMemberProvider<CourseTopic> topics)
			: base (id, version)
		{
			_topic = new Lazy<CourseTopic> (()=>topics.GetById (id));
		}

		public override string Name {
			get {
				return _topic.Value.Name;
			}
		}

		public override string Description {
			get {
				return _topic.Value.Description;
			}
		}

		public override ICourseMemberProvider<CourseQuestion> Questions {
			get {
				return _topic.Value.Questions;
			}
		}

		public override ICourseMemberProvider<CourseDocumentReference> Documents {
			get {
				return _topic.Value.Documents;
			}
		}

		public override ICourseMemberProvider<CourseScormReference> Scorms {
			get {
				return _topic.Value.Scorms;
			}
		}
	}

	public class EcpCoursePrepareService : EcpCourseService
	{
		#region Constructors

		public EcpCoursePrepareService ()
			: base (null, null)
		{
		}

		#endregion

		#region implemented abstract members of CourseService`2

		/// <summary>
		/// With createNew, an existing folder is deleted recursively and recreated empty;
		/// otherwise, or when the folder does not exist, the path goes to the writer unchanged.
		/// </summary>
		protected override ICoursePackageWriter CreateWriter (string fileName, bool createNew)
		{
			if (createNew && Directory.Exists (fileName)) {
				Directory.Delete (fileName, true);
				Directory.CreateDirectory (fileName);
			}
			return new EcpCourseFolderWriter (fileName);
		}

		/// <summary>
		/// This service only writes, so asking it for a reader always throws.
		/// </summary>
		protected override ICoursePackageReader CreateReader (string fileName)
		{
			throw new NotSupportedException ();
		}

		#endregion
	}

	public class EcpPreparedCourseProcessor
	{
		private ICryptoService _service;

		public EcpPreparedCourseProcessor (ICryptoService service)
		{
			_service = service;
		}

		protected virtual ICoursePackageWriter CreateWriter (string fileName)
		{
			return new EcpCoursePreparedWriter (fileName, _service, true);
		}

		/// <summary>
		/// Each file read here must hold one protobuf-serialized TopicStub.
		/// </summary>
		TopicStub DeserializeTopic(string path)
		{
			using(FileStream t = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				return ProtoBuf.Serializer.Deserialize<TopicStub> (t);
			}			
		}

		/// <summary>
		/// Expects source/course with an info file and optional description, topics, questions,
		/// docs and scorms folders, plus an optional source/tickets folder. Returning early still
		/// disposes the writer through the using block, leaving only the Course partition.
		/// </summary>
		public void Pack (string source, string output, bool includeScorm, int activationNumber)
		{
			// Read course info
			string infoFile = Directory.GetFiles (Path.Combine (source, "course"), "???????_.info", SearchOption.TopDirectoryOnly).SingleOrDefault ();
			// Exactly one file must match the seven-character-plus-_.info pattern: several matches
			// make SingleOrDefault throw, and none leaves a null path for File.Open.
			CourseInfo info;
			using (FileStream s = File.Open (infoFile, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				info = ProtoBuf.Serializer.Deserialize<CourseInfo> (s);
			}
			// Set before writing so that the packed /.info carries it, for example 42 stored as
			// "42".
			info.Params["activationNumber"] = activationNumber.ToString();

			using (var writer = CreateWriter (output)) {
				writer.WriteObject (
					PackagePartitionType.Course,
					"/.info",
					info);
				string descriptionDir = Path.Combine (source, "course", "description");
				if (Directory.Exists (descriptionDir))
					writer.WriteDirectory (PackagePartitionType.Course, descriptionDir, "/description");
				string topicsDir = Path.Combine (source, "course", "topics");
				if (Directory.Exists (topicsDir))
					writer.WriteDirectory (PackagePartitionType.Course, topicsDir, "/topics");
				string questionsDir = Path.Combine (source, "course", "questions");
				if (Directory.Exists (questionsDir))
					writer.WriteDirectory (PackagePartitionType.Course, questionsDir, "/questions");
				string docsDir = Path.Combine (source, "course", "docs");
				if (Directory.Exists (docsDir))
					writer.WriteDirectory (PackagePartitionType.Course, docsDir, "/docs");
				// Top-level files in scorms are always copied as /scorms/<name>; subfolders of
				// scorms/data follow only when includeScorm is set.
				DirectoryInfo compressedDir = new DirectoryInfo (Path.Combine (source, "course", "scorms"));
				if (compressedDir.Exists) {
					var files = compressedDir.GetFiles ("*.*", SearchOption.TopDirectoryOnly);
					foreach (var file in files)
						writer.WriteFile (PackagePartitionType.Course, file.FullName, "/scorms/" + file.Name);
					// Write contents of scorm packages
					if (includeScorm) {
						var scormData = new DirectoryInfo (Path.Combine (compressedDir.FullName, "data"));
						var scormContents = scormData.Exists
							? scormData.GetDirectories ("*", SearchOption.TopDirectoryOnly)
							: new DirectoryInfo[0];
						foreach (var c in scormContents)
							writer.WriteDirectory (PackagePartitionType.Course, c.FullName, "/scorms/data/" + c.Name);
					}
				}

				// The Course partition is closed before anything enters the Tickets partition.
				writer.FinalizePartition (PackagePartitionType.Course);

				string ticketsDir = Path.Combine (source, "tickets");
				if (!Directory.Exists (ticketsDir))
					return;

				// Several .bgen matches make SingleOrDefault throw; no match ends packing after
				// the Course partition.
				string generatorDocument = Directory.GetFiles (ticketsDir, "???????_.bgen", SearchOption.TopDirectoryOnly).SingleOrDefault ();
				if (!Directory.Exists (topicsDir) || generatorDocument == null)
					return;

				// Write generator document
				Calvanex.Courses.Xml.GeneratorParser parser = new Calvanex.Courses.Xml.GeneratorParser ();
				// The parsed generator yields both the Tickets /.info object and the stream
				// written as /.bgen.
				var generator = new Calvanex.Courses.Tickets.SimpleTicketGenerator (parser.Parse (generatorDocument));

				writer.WriteObject (
					PackagePartitionType.Tickets,
					"/.info",
					generator.GetInfo ()); 

				using (var s = generator.OpenGeneratorDocument ()) {
					writer.WriteStream (
						PackagePartitionType.Tickets,
						s,
						"/.bgen");
				}

				// Write tickets
				var topics = Directory.GetFiles (topicsDir, "*.*", SearchOption.TopDirectoryOnly)
					.Select (t => DeserializeTopic (t)).ToList ();

				// Every file in the topics folder feeds the generator, and each ticket is stored
				// under its bare Id string as key.
				foreach (var ticket in generator.GenerateTickets (topics)) {
					writer.WriteObject (
						PackagePartitionType.Tickets,
						ticket.Id.ToString (),
						ticket);
				}
			}
		}
	}
}
