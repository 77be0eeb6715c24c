/*
 * Maps course and SCORM codes onto folders under two storage roots and exposes them as course
 * sources. StorageInfo builds path objects and, when versioning is on, finds all revision folders
 * of a course by a name pattern. StorageCourseInfo derives every file path from its folder, opens
 * the XML, converts documents and hashes files. It also lazily creates version.xml files that give
 * all revisions one shared guid. StorageScormInfo and StorageScormEntry list a SCORM folder's
 * files with slash-separated relative paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ProtoBuf;

namespace Calvanex.Courses.Xml {
  [ProtoContract]
  public class StorageInfo {
    public StorageInfo(string coursesStorage, string scormsStorage, bool versioning) : this() {
      Versioning = versioning;
      CoursesStorage = coursesStorage;
      ScormsStorage = scormsStorage;
    }

    private StorageInfo() { }

    [ProtoMember(1)]
    public String CoursesStorage { get; private set; }
    [ProtoMember(2)]
    public String ScormsStorage { get; private set; }
    [ProtoMember(3)]
    public Boolean Versioning { get; private set; }

    public virtual IEnumerable<StorageCourseInfo> GetAllRevisions(string code) {
      // Without versioning, the code is its own only revision and is returned whether or not its
      // folder exists.
      if (!Versioning) {
        yield return this.GetStorageCourseInfo(code);
        yield break;
      }
      var pattern = code;
      string codeBase, separator;
      int version;
      // If the code parses into a base and a separator, the pattern becomes base + separator +
      // "*", which matches every sibling revision folder. Otherwise only a folder named exactly as
      // the code matches. A missing storage root throws when enumeration starts.
      if (CourseUtils.ParseCourseInfo(code, Versioning, out separator, out codeBase, out version))
        pattern = codeBase + separator + "*";
      var baseStorageDir = new DirectoryInfo(CoursesStorage);
      var dirs = baseStorageDir.GetDirectories(pattern, SearchOption.TopDirectoryOnly);
      foreach (var dir in dirs)
        yield return GetStorageCourseInfo(dir.Name);
    }

    public virtual StorageCourseInfo GetStorageCourseInfo(string code) {
      // Only computes paths; nothing on disk is checked.
      return new StorageCourseInfo(code, this);
    }

    public virtual StorageScormInfo GetStorageScormInfo(string code) {
      // A null course code makes IncludeIntoCourse fall back to the underscore rule.
      return new StorageScormInfo(null, code, this);
    }

    public virtual string GetCourseDirectoryPath(string code) {
      return Path.Combine(this.CoursesStorage, code);
    }

    public virtual string GetScormDirectoryPath(string code) {
      return Path.Combine(this.ScormsStorage, code);
    }
  }

  [ProtoContract]
  public class StorageCourseInfo : BaseCourseSourcesInfo {

    /// <summary>
    /// Both the guid and version attributes must exist on the root and parse, or this throws.
    /// </summary>
    private static UniqueObject ReadVersionFromXml(string path) {
      var xDoc = XDocument.Load(path);
      var xRoot = xDoc.Root;
      var guid = xRoot.Attribute(XName.Get("guid")).Value;
      var version = xRoot.Attribute(XName.Get("version")).Value;
      return new UniqueObject(Guid.Parse(guid), Int32.Parse(version));
    }

    private static void CreateVersionXml(string path, Guid guid, int version) {
      // An existing file is never overwritten.
      if (File.Exists(path)) return;
      var xDoc = new XDocument(new XElement(XName.Get("versionInfo"),
        new XAttribute(XName.Get("guid"), guid.ToString()), new XAttribute(XName.Get("version"), version.ToString())));
      xDoc.Save(path);
    }

    public StorageCourseInfo(string code, StorageInfo storageInfo) {
      Code = code;
      Storage = storageInfo;
      DirectoryPath = storageInfo.GetCourseDirectoryPath(code);
      // For code C1, every path sits under <CoursesStorage>/C1: C1.xml, bgenerator.xml, kursdoc,
      // version.xml and C1.docx.
      XmlPath = Path.Combine(DirectoryPath, code + ".xml");
      TicketGenerationInfoPath = Path.Combine(DirectoryPath, "bgenerator.xml");
      DocumentsDirectoryPath = Path.Combine(DirectoryPath, "kursdoc");
      VersionXmlPath = Path.Combine(DirectoryPath, "version.xml");
      DescriptionPath = Path.Combine(DirectoryPath, code + ".docx");
    }

    private StorageCourseInfo() { }

    [ProtoMember(1)]
    public StorageInfo Storage { get; private set; }
    [ProtoMember(2)]
    public String DirectoryPath { get; private set; }
    [ProtoMember(3)]
    public String XmlPath { get; private set; }
    [ProtoMember(4)]
    public String TicketGenerationInfoPath { get; private set; }
    [ProtoMember(5)]
    public String DocumentsDirectoryPath { get; private set; }
    [ProtoMember(6)]
    public String Code { get; private set; }
    [ProtoMember(7)]
    public String VersionXmlPath { get; private set; }
    [ProtoMember(8)]
    public String DescriptionPath { get; private set; }

    public UniqueObject GetVersion() {
      if (!Directory.Exists(DirectoryPath)) throw new DirectoryNotFoundException(DirectoryPath);
      // The first call for a course without version.xml writes one into each revision folder that
      // lacks it. It reuses the guid of any revision that already has one, or a new guid, plus the
      // version number parsed from each folder name, so all revisions share a guid. The revision
      // list is lazy and rescans the storage on each enumeration.
      if (!File.Exists(VersionXmlPath)) {
        var allVersions = Storage.GetAllRevisions(Code).Select(i => i.VersionXmlPath);
        var existingVersion = allVersions.FirstOrDefault(f => File.Exists(f));
        var courseGuid = existingVersion != null ? ReadVersionFromXml(existingVersion).Id : Guid.NewGuid();
        foreach (var i in allVersions.Where(f => !File.Exists(f))) {
          var dir = new DirectoryInfo(Path.GetDirectoryName(i));
          string codeBase, separator;
          int version;
          CourseUtils.ParseCourseInfo(dir.Name, Storage.Versioning, out separator, out codeBase, out version);
          CreateVersionXml(i, courseGuid, version);
        }
      }
      if (!File.Exists(VersionXmlPath))
        throw new FileNotFoundException(VersionXmlPath);
      return ReadVersionFromXml(VersionXmlPath);
    }

    protected virtual Docx.DocxDocument GetDocxDocument(string fileName) {
      if (!File.Exists(fileName)) return null;
      var tempFile = Calvanex.Courses.Generation.DocumentConversion.ConvertToDocx.FromAny(fileName);
      if (tempFile == null) return null;
      // DeleteOnClose removes the converted temp file once this stream is closed.
      var stream = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.Read, 128 * 1024, FileOptions.DeleteOnClose);
      return Docx.DocxDocument.ParseTemporary(stream);
    }

    public override Docx.DocxDocument ParseDocument(string reference) {
      // Both slash kinds become the platform separator and outer slashes are dropped, so
      // Path.Combine keeps the documents directory as the base.
      reference = reference.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar).Trim(new char[] { '\\', '/' });
      var fileName = Path.Combine(DocumentsDirectoryPath, reference);
      if (!IsInsideDocumentsDirectory(fileName)) return null;
      return GetDocxDocument(fileName);
    }

    private bool IsInsideDocumentsDirectory(string fileName) {
      // The trailing separator stops a sibling such as kursdoc2 from passing the prefix test.
      // References like ../x.docx resolve outside the directory and yield null.
      var basePath = Path.GetFullPath(DocumentsDirectoryPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      return Path.GetFullPath(fileName).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    public override Docx.DocxDocument ParseDescription() {
      return GetDocxDocument(DescriptionPath);
    }

    public override IScormSourcesInfo GetScormInfo(string code) {
      return new StorageScormInfo(Code, code, Storage);
    }

    public override Stream OpenCourseXml() {
      return File.Open(XmlPath, FileMode.Open, FileAccess.Read, FileShare.Read);
    }

    public byte[] ComputeDocumentsHash() {
      if (!Directory.Exists(DocumentsDirectoryPath)) return null;
      // Top-level files only, sorted ordinally so the hash does not depend on the file system's
      // listing order; a missing directory yields null.
      var foundFiles = Directory.GetFiles(DocumentsDirectoryPath, "*.*", SearchOption.TopDirectoryOnly).OrderBy(f => f, StringComparer.Ordinal).ToArray();
      return Checksum.ComputeForFiles(foundFiles);
    }

    public byte[] ComputeCourseHash() {
      // Hashes the course XML and the generator file, leaving out whichever does not exist.
      var courseFiles = Enumerable.Repeat(XmlPath, 1).Union(Enumerable.Repeat(TicketGenerationInfoPath, 1)).Where(f => File.Exists(f)).ToArray();
      return Checksum.ComputeForFiles(courseFiles);
    }
  }

  public class StorageScormInfo : IScormSourcesInfo {
    private string _courseCode;

    public StorageScormInfo(string courseCode, string scormCode, StorageInfo storageInfo) {
      _courseCode = courseCode;
      Code = scormCode;
      DirectoryPath = storageInfo.GetScormDirectoryPath(scormCode);
    }

    public bool IncludeIntoCourse {
      get {
        // Without a course code, a package counts when its code contains an underscore; with one,
        // it counts when its code equals the course code ignoring case.
        return _courseCode == null ? Code.IndexOf('_') != -1 : Code.Equals(_courseCode, StringComparison.OrdinalIgnoreCase);
      }
    }

    public String Code { get; private set; }
    public String DirectoryPath { get; private set; }

    public byte[] ComputeScormHash() {
      if (!Directory.Exists(DirectoryPath)) return null;
      return Checksum.ComputeForDirectory(DirectoryPath, new string[0]);
    }

    public IEnumerable<IScormEntry> GetEntries() {
      var files = Directory.GetFiles(DirectoryPath, "*.*", SearchOption.AllDirectories);
      foreach (var fileName in files) {
        // Strips the folder prefix and uses forward slashes: <dir>\img\a.png becomes img/a.png. A
        // missing folder throws on enumeration.
        var relativePath = fileName.Substring(DirectoryPath.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
        yield return new StorageScormEntry(fileName, relativePath);
      }
    }
  }

  public class StorageScormEntry : IScormEntry {

    public StorageScormEntry(string fileName, string relativePath) {
      FileName = fileName;
      RelativePath = relativePath;
    }

    public String FileName { get; private set; }
    public String RelativePath { get; private set; }

    public Stream OpenStream() {
      return File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
    }
  }
}
