/*
 * Serves a course's sources from a zip archive whose content sits under one top-level folder named
 * after the course, with documents in docs, SCORM packages in scorms and trainings in itrainings.
 * Entries are read straight from the shared ZipFile, except that docx files are copied to
 * temporary files and trainings are extracted to folders recorded for ClearTempDirectory. The
 * course XML is parsed once and cached. CreateCourseInfo turns a parsed DOM into a user-uploaded
 * course with the constructor's guid and version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Calvanex.Courses.Generation.DocumentConversion;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses;
using Calvanex.Docx;
using JALNOTIX.Core.Packing;

namespace Calvanex.Courses.Generation.Storage.Zip
{
	public class ZipCourseInfo : BaseCourseSourcesInfo, ISelfContainedCourseSourcesInfo, ICourseSourcesInfoWithTempDirectory
	{
		private readonly System.IO.Stream _zipStream;
		private readonly ZipFile _zipFile;
		private readonly string _folderName;
		private readonly string _courseXmlEntryName;
		private readonly Guid _guid;
		private readonly int _version;
		private IList<string> _tempPaths;
		private readonly Lazy<InfoPathCourseDom> _courseXml;

		public ZipCourseInfo(System.IO.Stream zipStream, Guid guid, int version)
		{
			// The setting is static, so it changes the code page for every zip read in the process
			// from this point on.
			ZipConstants.DefaultCodePage = 866; // In order to unzip Russian file names in all systems.
			_zipStream = zipStream;
			_zipFile = new ZipFile(zipStream);
			_folderName = GetFolderName(_zipFile);
			_courseXmlEntryName = $"{_folderName}/{_folderName}.xml";
			_guid = guid;
			// A version of 0 is stored as 1; any other value is kept.
			if (version == 0)
			{
				_version = 1;
			}
			else
			{
				_version = version;
			}
			// The base parser runs only on the first ParseCourseXml call, and later calls return
			// the same DOM.
			_courseXml = new Lazy<InfoPathCourseDom>(() => base.ParseCourseXml());
			_tempPaths = new List<string>();
		}

		private static string GetFolderName(ZipFile zipFile)
		{
			// The first entry shaped like "X/X.xml", compared case-insensitively, names the
			// folder: "IT101/IT101.xml" gives "IT101".
			foreach (var entry in zipFile.Cast<ZipEntry>())
			{
				var arrayPath = entry.Name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				if (arrayPath.Length == 2)
				{
					var folderName = arrayPath[0];
					var fileName = arrayPath[1];
					if (string.Equals(Path.GetExtension(fileName), ".xml", StringComparison.OrdinalIgnoreCase)
						&& string.Equals(folderName, Path.GetFileNameWithoutExtension(fileName), StringComparison.OrdinalIgnoreCase))
					{
						return folderName;
					}
				}
			}
			// Otherwise the first entry's name is used with its slashes trimmed, so "IT101/" gives
			// "IT101"; an empty archive makes First throw InvalidOperationException.
			return
				zipFile.Cast<ZipEntry>().First().Name.Trim('/');
		}

		public override InfoPathCourseDom ParseCourseXml()
		{
			return _courseXml.Value;
		}

		public override System.IO.Stream OpenSourceStream()
		{
			// Rewinds and returns the same stream object the ZipFile reads from.
			_zipStream.Seek(0, SeekOrigin.Begin);
			return _zipStream;
		}

		protected virtual DocxDocument GetDocxDocument(string fileName)
		{
			var zipEntry = _zipFile.GetEntry(fileName);
			if (zipEntry == null)
			{
				return null;
			}

			// The entry is copied to a uniquely named temporary .docx and then reopened with
			// DeleteOnClose, so the copy is removed when the stream is closed.
			string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".docx");
			using (var tempFileStream = File.Create(filePath))
			{
				using (var stream = _zipFile.GetInputStream(zipEntry))
				{
					stream.CopyTo(tempFileStream);
				}
			}
			var newStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 128 * 1024, FileOptions.DeleteOnClose);
			return DocxDocument.ParseTemporary(newStream);
		}

		public override System.IO.Stream OpenCourseXml()
		{
			var entry = _zipFile.GetEntry(_courseXmlEntryName);
			if (entry == null)
			{
				throw new InvalidOperationException("Incorrect zip-file content");
			}

			return _zipFile.GetInputStream(entry);
		}

		public override IScormSourcesInfo GetScormInfo(string code)
		{
			// The trailing slash keeps code "S1" from matching entries of "S10"; null is returned
			// when no entry has this prefix.
			string prefix = string.Join("/", _folderName, "scorms", code) + "/";
			if (!_zipFile.Cast<ZipEntry>().Any(e => e.Name.StartsWith(prefix)))
				return null;
			return new ZipScormInfo(code, prefix, _zipFile);
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromStorage(string courseCode, string trainingCode)
		{
			// An archive carries no separate trainings storage, so nothing is found there.
			return null;
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromCourse(string courseCode, string trainingCode)
		{
			// Entries keep their full archive names when extracted, so the training lands at the
			// extraction folder plus this prefix, which is the path returned.
			string prefix = string.Join("/", _folderName, "itrainings", trainingCode);
			var zipEntityArray = _zipFile.Cast<ZipEntry>().Where(e => e.Name.StartsWith(prefix + "/")).ToList();
			if (!zipEntityArray.Any())
				return null;
			var path = PackagePaths.GetUserTrainingUnarchiveFolderPath();
			// Recorded so that ClearTempDirectory deletes it later.
			_tempPaths.Add(path);
			foreach (ZipEntry entry in zipEntityArray)
			{
				var resultPath = GetExtractionPath(path, entry.Name);
				// For a directory entry the full path ends in a separator, so its "parent" is
				// the directory itself. File.Create creates no parents, so a file's parent
				// directory is created before the file.
				TryCreateDirectory(resultPath);
				if (!entry.IsDirectory)
				{
					using (var entryFile = File.Create(resultPath))
						using (var stream = _zipFile.GetInputStream(entry))
							stream.CopyTo(entryFile);
				}
			}
			return new ZipTrainingInfo(courseCode, trainingCode, Path.Combine(path, prefix));
		}

		public override System.IO.Stream FetchPdfStream(string filename)
		{
			var zipEntry = _zipFile.GetEntry(string.Join("/", _folderName, "docs", filename));
			return _zipFile.GetInputStream(zipEntry);
		}

		public override DocxDocument ParseDocument(string reference)
		{
			// The check is case-sensitive, so a name ending in ".DOCX" returns null.
			if (!reference.EndsWith(".docx"))
				return null;
			// Backslashes become slashes and outer slashes are trimmed, so "\lessons\a.docx"
			// resolves to the entry lessons/a.docx under the folder's docs.
			reference = reference.Replace('\\', '/').Trim('/');
			var fileName = string.Join("/", _folderName, "docs", reference);
			return GetDocxDocument(fileName);
		}

		public override DocxDocument ParseDescription()
		{
			var fileName = string.Join("/", _folderName, string.Concat(_folderName, ".docx"));
			return GetDocxDocument(fileName);
		}

		public override IEnumerable<string> GetContentCourseZipFile()
		{
			return _zipFile.Cast<ZipEntry>().Where(f => f.IsFile).Select(f => f.Name);
		}

		CourseInfo ISelfContainedCourseSourcesInfo.CreateCourseInfo(InfoPathCourseDom dom)
		{
			return new CourseInfo(_guid, _version, DateTime.Now, dom.Code, dom.Name, CourseSource.CreatedByUser, CourseType.Course,
				new[] { new CourseAreaReference(CourseArea.PersonalUploadedExamArea, null, (int)DateTime.Now.Ticks) }, dom.IsQuestionnaire)
			{
				// "hash" is a fresh random guid, so it differs on each call.
				Params = { ["sourceType"] = ".zip", ["hash"] = Guid.NewGuid().ToString() }
			};
		}
		#region ICourseSourcesInfoWithTempDirectory Implementation
		public void ClearTempDirectory()
    {
      foreach (var tempPath in _tempPaths)
      {
        Directory.Delete(tempPath, true);
      }
      _tempPaths = new List<string>();
    }

		private static string GetExtractionPath(string baseDirectory, string entryName)
		{
			// The base gets exactly one trailing separator, so a sibling such as "/tmp/ab" does
			// not pass as lying inside "/tmp/a".
			var basePath = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			var resultPath = Path.GetFullPath(Path.Combine(baseDirectory, entryName));
			// An entry name such as "../x" resolves outside the base folder and is rejected before
			// anything is written.
			if (!resultPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidOperationException("Incorrect zip-file content");
			}
			return resultPath;
		}

		private static void TryCreateDirectory(string filepath)
		{
			var directory = Path.GetDirectoryName(filepath);
			if (directory?.Length > 0)
				Directory.CreateDirectory(directory);
		}
		#endregion
	}
}
