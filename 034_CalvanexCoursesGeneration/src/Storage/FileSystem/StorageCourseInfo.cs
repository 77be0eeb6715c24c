/*
 * Describes one course folder in file-system storage. The constructor derives every path from the
 * course code and the StorageInfo root, and the other members read course XML, documents, metadata
 * and version data from those paths. A folder holding any .etp file counts as a training and gets
 * only its directory and version.xml paths. GetVersion keeps all revisions of a code under one
 * shared guid by writing any missing version.xml files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Calvanex.Courses.Generation.DocumentConversion;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses;
using Calvanex.Docx;
using ProtoBuf;
using ServiceStack.Text;

namespace Calvanex.Courses.Generation.Storage.FileSystem
{
	[ProtoContract]
	public class StorageCourseInfo : BaseCourseSourcesInfo, ICourseSourcesInfoWithTicketGenerationInfoPath
	{
		[ProtoMember(1)]
		public StorageInfo Storage { get; private set; }

		[ProtoMember(2)]
		public string DirectoryPath { get; private set; }

		[ProtoMember(3)]
		public string XmlPath { get; private set; }

		[ProtoMember(4)]
		public string TicketGenerationInfoPath { get; private set; }

		[ProtoMember(5)]
		public string DocumentsDirectoryPath { get; private set; }

		[ProtoMember(6)]
		public string Code { get; private set; }

		[ProtoMember(7)]
		public string VersionXmlPath { get; private set; }

		[ProtoMember(8)]
		public string MetadataJsvPath { get; private set; }

		[ProtoMember(9)]
		public string DescriptionPath { get; private set; }

		/// <summary>
		/// True only when the folder exists and holds at least one .etp file at its top level.
		/// </summary>
		public bool IsTraining => Directory.Exists(DirectoryPath) && Directory.GetFiles(DirectoryPath, "*.etp").ToList().Any();

		/// <summary>
		/// A missing metadata.jsv yields an empty dictionary; otherwise the file is read as code
		/// page 1251 text and deserialized by ServiceStack's JSV TypeSerializer, and
		/// FileShare.ReadWrite lets it open while another process is writing it.
		/// </summary>
		public IDictionary<string, string> GetMetadata()
		{
			if (!File.Exists(MetadataJsvPath))
			{
				return new Dictionary<string, string>(0);
			}
			using (var jsvFile = File.Open(MetadataJsvPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				using (var reader = new StreamReader(jsvFile, Encoding.GetEncoding(1251)))
				{
					return TypeSerializer.DeserializeFromReader<Dictionary<string, string>>(reader);
				}
			}
		}

		private static UniqueObject ReadVersionFromXml(string path)
		{
			// A missing guid or version attribute makes .Value throw NullReferenceException, and
			// malformed values throw from Guid.Parse or int.Parse.
			XElement xml = XDocument.Load(path).Root;
			string guid = xml.Attribute(XName.Get("guid")).Value;
			string version = xml.Attribute(XName.Get("version")).Value;
			return new UniqueObject(Guid.Parse(guid), int.Parse(version));
		}

		private static void CreateVersionXml(string path, Guid guid, int version)
		{
			// An existing version file is never overwritten.
			if (File.Exists(path))
			{
				return;
			}
			var xml = new XDocument(new XElement(XName.Get("versionInfo"),
				new XAttribute(XName.Get("guid"), guid.ToString()),
				new XAttribute(XName.Get("version"), version.ToString())));
			xml.Save(path);
		}

		public UniqueObject GetVersion()
		{
			if (!Directory.Exists(DirectoryPath))
			{
				throw new DirectoryNotFoundException(DirectoryPath);
			}
			if (!File.Exists(VersionXmlPath))
			{
				// new xml
				var allRevisions = Storage.GetAllRevisions(Code).Select(i => i.VersionXmlPath);
				// allRevisions is a lazy sequence, so each use scans the storage again; the first
				// revision that already has a version.xml supplies the guid that every revision
				// then shares.
				var existedVersionXml = allRevisions.FirstOrDefault(File.Exists);
				var guid = existedVersionXml != null ? ReadVersionFromXml(existedVersionXml).Id : Guid.NewGuid();
				var xmlNeeds = allRevisions.Where(f => !File.Exists(f));
				foreach (var xmlNeed in xmlNeeds)
				{
					string code, suffix;
					int version;
					// Each file's revision number is parsed from that revision's own directory
					// name, not taken from this instance.
					CourseUtils.ParseCourseInfo(new DirectoryInfo(Path.GetDirectoryName(xmlNeed)).Name, Storage.Versioning, out code, out suffix, out version);
					CreateVersionXml(xmlNeed, guid, version);
				}
			}

			// The file can still be missing when this course's own path was not among the
			// revisions found.
			if (!File.Exists(VersionXmlPath))
			{
				throw new FileNotFoundException(VersionXmlPath);
			}
			return ReadVersionFromXml(VersionXmlPath);
		}

		protected virtual DocxDocument GetDocxDocument(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return null;
			}

			string tempFile = ConvertToDocx.FromAny(fileName);

			if (tempFile == null)
			{
				return null;
			}
			// DeleteOnClose removes the converted temporary file once this stream is closed; the
			// buffer is 128 KB.
			var fileStream = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.Read, 128 * 1024, FileOptions.DeleteOnClose);
			return DocxDocument.ParseTemporary(fileStream);
		}

		public override System.IO.Stream FetchPdfStream(string filename)
		{
			return File.OpenRead(Path.Combine(DocumentsDirectoryPath, filename) ?? "");
		}

		public override DocxDocument ParseDocument(string reference)
		{
			// Both separator kinds become the platform one and outer separators are trimmed,
			// because Path.Combine returns a rooted second argument alone and would drop the
			// documents folder; on Windows "/lessons/a.docx" resolves to kursdoc\lessons\a.docx.
			reference = reference.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar).Trim('\\', '/');
			string path = Path.Combine(DocumentsDirectoryPath, reference);
			return GetDocxDocument(path);
		}

		public override DocxDocument ParseDescription()
		{
			return GetDocxDocument(DescriptionPath);
		}

		public override IScormSourcesInfo GetScormInfo(string code)
		{
			// Passes this course's code, so the SCORM counts as included only when its code
			// contains that code.
			return new StorageScormInfo(Code, code, Storage);
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromStorage(string courseCode, string trainingCode)
		{
			return new TrainingInfoFromStorage(courseCode, trainingCode, Storage);
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromCourse(string courseCode, string trainingCode)
		{
			return new TrainingInfoFromCourse(courseCode, trainingCode, Storage);
		}

		public override System.IO.Stream OpenCourseXml()
		{
			return File.Open(XmlPath, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		public byte[] ComputeDocumentsHash()
		{
			if (!Directory.Exists(DocumentsDirectoryPath))
			{
				return null;
			}
			// Hashes top-level files only, sorted ordinally so the result does not depend on the
			// order the file system lists them; returns null when the folder is missing.
			return Checksum.ComputeForFiles(Directory.GetFiles(DocumentsDirectoryPath, "*.*", SearchOption.TopDirectoryOnly).OrderBy(f => f, StringComparer.Ordinal).ToArray());
		}

		public byte[] ComputeCourseHash()
		{
			// Hashes the course XML and bgenerator.xml, skipping missing files; Union drops a
			// duplicate path, and a training's null paths fall out because File.Exists returns
			// false for null.
			return Checksum.ComputeForFiles(Enumerable.Repeat(XmlPath, 1).Union(Enumerable.Repeat(TicketGenerationInfoPath, 1)).Where(File.Exists).ToArray());
		}

		/// <summary>
		/// Parameterless constructor left for deserialization.
		/// </summary>
		private StorageCourseInfo()
		{
		}

		public StorageCourseInfo(string code, StorageInfo storageInfo)
		{
			Code = code;
			Storage = storageInfo;
			DirectoryPath = storageInfo.GetCourseDirectoryPath(code);
			VersionXmlPath = Path.Combine(DirectoryPath, "version.xml");
			// Returning here leaves the XML, ticket, documents, metadata and description paths
			// null, and GetMetadata then treats metadata as absent.
			if (IsTraining)
			{
				return;
			}
			XmlPath = Path.Combine(DirectoryPath, code + ".xml");
			TicketGenerationInfoPath = Path.Combine(DirectoryPath, "bgenerator.xml");
			DocumentsDirectoryPath = Path.Combine(DirectoryPath, "kursdoc");
			MetadataJsvPath = Path.Combine(DirectoryPath, "metadata.jsv");
			DescriptionPath = Path.Combine(DirectoryPath, code + ".docx");
		}
	}
}
