/*
 * Reads a SCORM package from its own folder under the SCORM storage root, listing its files with
 * slash-separated paths relative to that folder and hashing the whole folder.
 */
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Courses.Generation.Storage.FileSystem
{
	public class StorageScormEntry : IScormEntry
	{
		public StorageScormEntry(string fileName, string relativePath)
		{
			FileName = fileName;
			RelativePath = relativePath;
		}

		public string FileName { get; private set; }
		public string RelativePath { get; private set; }

		public System.IO.Stream OpenStream()
		{
			// Opened read-only with shared reading, so several entries can be open at once.
			return File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
		}
	}

	public class StorageScormInfo : IScormSourcesInfo
	{
		private string _courseCode;

		public StorageScormInfo(string courseCode, string scormCode, StorageInfo storageInfo)
		{
			_courseCode = courseCode;
			Code = scormCode;
			DirectoryPath = storageInfo.GetScormDirectoryPath(scormCode);
		}

		public bool IncludeIntoCourse
		{
			get
			{
				// With a course code, the package is included when its code contains that code,
				// such as course "AB1" with SCORM "AB1_02"; without a course code, any code
				// containing an underscore counts.
				if (_courseCode != null)
				{
					return Code.Contains(_courseCode);
				}
				return Code.IndexOf('_') != -1;
			}
		}

		public string Code { get; private set; }
		public string DirectoryPath { get; private set; }

		public byte[] ComputeScormHash()
		{
			if (!Directory.Exists(DirectoryPath))
			{
				return null;
			}
			return Checksum.ComputeForDirectory(DirectoryPath);
		}

		public IEnumerable<IScormEntry> GetEntries()
		{
			// Throws DirectoryNotFoundException on the first enumeration if the folder is missing.
			var files = Directory.GetFiles(DirectoryPath, "*.*", SearchOption.AllDirectories);
			foreach (var f in files)
			{
				// For example, D:\s\S1\img\a.png under D:\s\S1 gives "img/a.png".
				var relativePath = f.Substring(DirectoryPath.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
				yield return new StorageScormEntry(f, relativePath);
			}
		}
	}
}
