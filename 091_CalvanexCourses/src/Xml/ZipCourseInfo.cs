/*
 * Reads a course from a zip archive laid out as one top folder. That folder holds <folder>.xml,
 * <folder>.docx, a docs folder and a scorms folder with one subfolder per package. ZipCourseInfo
 * finds these entries and extracts .docx files to self-deleting temp files for parsing. It hands
 * out ZipScormInfo objects that share the same open ZipFile. Their entries open streams from it on
 * demand, so the archive stream must stay open while any of them is in use.
 */
using ICSharpCode.SharpZipLib.Zip;
using Calvanex.Docx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Calvanex.Courses.Xml
{
  public class ZipCourseInfo : BaseCourseSourcesInfo, ISelfContainedCourseSourcesInfo, ICourseSourcesInfo {
    private Stream _zipStream;
    private ZipFile _zipFile;
    private string _folderName;
    private string _courseXmlEntryName;
    private Guid _guid;

    public ZipCourseInfo(Stream zipStream, Guid guid) {
      // DefaultCodePage is a static library setting, so this affects every archive opened
      // afterwards in the process.
      ZipConstants.DefaultCodePage = 866;
      _zipStream = zipStream;
      _zipFile = new ZipFile(zipStream);
      // The folder name comes from the first entry: an entry "Course1/" gives the course XML
      // "Course1/Course1.xml". An empty archive makes First throw.
      _folderName = (from ZipEntry e in _zipFile select e).First().Name.Trim('/');
      _courseXmlEntryName = String.Format("{0}/{0}.xml", _folderName);
      _guid = guid;
    }

    public override Stream OpenSourceStream() {
      // Rewound because ZipFile reads from the same stream.
      _zipStream.Seek(0, SeekOrigin.Begin);
      return _zipStream;
    }

    protected virtual DocxDocument GetDocxDocument(string fileName) {
      var zipEntry = _zipFile.GetEntry(fileName);
      if (zipEntry == null) return null;
      // The entry is copied to a uniquely named temp file, which is deleted when the returned
      // stream is closed.
      var tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".docx");
      using (var tempStream = System.IO.File.Create(tempFile))
      using (var entryStream = _zipFile.GetInputStream(zipEntry)) {
        entryStream.CopyTo(tempStream);
      }
      var stream = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.Read, 128 * 1024, FileOptions.DeleteOnClose);
      return DocxDocument.ParseTemporary(stream);
    }

    public override Stream OpenCourseXml() {
      var courseEntry = _zipFile.GetEntry(_courseXmlEntryName);
      if (courseEntry == null)
        throw new System.InvalidOperationException("Incorrect zip-file content");
      return _zipFile.GetInputStream(courseEntry);
    }

    public override IScormSourcesInfo GetScormInfo(string code) {
      // For code P the prefix is "<folder>/scorms/P/"; if no entry lies under it, there is no
      // package and null is returned.
      var prefix = string.Join("/", new string[] { _folderName, "scorms", code }) + "/";
      if (!_zipFile.Cast<ZipEntry>().Any(e => e.Name.StartsWith(prefix))) return null;
      return new ZipScormInfo(code, prefix, _zipFile);
    }

    public override DocxDocument ParseDocument(string reference) {
      // Only references ending in ".docx", checked case-sensitively, are served, and they are
      // looked up under "<folder>/docs/".
      if (!reference.EndsWith(".docx")) return null;
      reference = reference.Replace('\\', '/').Trim('/');
      var fileName = string.Join("/", new string[] { _folderName, "docs", reference });
      return GetDocxDocument(fileName);
    }

    public override DocxDocument ParseDescription() {
      var fileName = string.Join("/", new string[] { _folderName, _folderName + ".docx" });
      return GetDocxDocument(fileName);
    }

    CourseInfo ISelfContainedCourseSourcesInfo.CreateCourseInfo(XmlCourseDom dom) {
      // Same stub as for a plain stream source, plus a sourceType parameter marking the zip
      // origin.
      var stubInfo = new CourseInfo(_guid, 1, DateTime.Now, dom.Code, dom.Name, CourseSource.CreatedByUser, CourseType.Course, new CourseAreaReference[]{
                  new CourseAreaReference(CourseArea.PersonalUploadedExamArea, null, (int) DateTime.Now.Ticks)}
      );
      stubInfo.Params["sourceType"] = ".zip";
      return stubInfo;
    }
  }

  public class ZipScormInfo : IScormSourcesInfo {

    private string _prefix;
    private ZipFile _zipFile;

    public ZipScormInfo(string code, string prefix, ZipFile zipFile) {
      Code = code;
      _prefix = prefix;
      _zipFile = zipFile;
    }

    public IEnumerable<IScormEntry> GetEntries() {

      // Directory entries are skipped, and names are made relative to the package prefix.
      var entries = from ZipEntry e in _zipFile
                    where e.Name.StartsWith(_prefix) && !e.IsDirectory
                    select e;
      foreach (var e in entries) {
        var name = e.Name.Substring(_prefix.Length).TrimStart('/');
        yield return new ZipScormEntry(_zipFile, e, name);
      }
    }

    public byte[] ComputeScormHash() {
      var combinator = new ChecksumComputer();
      var files = from ZipEntry e in _zipFile
                  where e.Name.StartsWith(_prefix) && !e.IsDirectory
                  select e;
      // Entry contents are added in archive order.
      foreach (var file in files) {
        using (var stream = _zipFile.GetInputStream(file)) {
          combinator.AddStream(stream);
        }
      }
      return combinator.ComputeHash();
    }

    public String Code { get; private set; }

    public bool IncludeIntoCourse {
      get { return true; }
    }
  }

  public class ZipScormEntry : IScormEntry {

    private ZipFile _zipFile;
    private ZipEntry _zipEntry;

    public ZipScormEntry(ZipFile zipFile, ZipEntry zipEntry, string relativePath) {
      _zipFile = zipFile; _zipEntry = zipEntry;
      RelativePath = relativePath;
    }

    public Stream OpenStream() {
      // Each call opens a fresh input stream on the shared ZipFile.
      return _zipFile.GetInputStream(_zipEntry);
    }

    public String RelativePath { get; private set; }
  }
}
