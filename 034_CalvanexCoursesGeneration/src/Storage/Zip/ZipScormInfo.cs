/*
 * Presents the SCORM package stored under one prefix of a course archive, listing its file entries
 * and hashing their contents.
 */
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace Calvanex.Courses.Generation.Storage.Zip
{
	public class ZipScormInfo : IScormSourcesInfo
	{
		private string _prefix;
		private ZipFile _zipFile;

		public ZipScormInfo(string code, string prefix, ZipFile zipFile)
		{
			Code = code;
			_prefix = prefix;
			_zipFile = zipFile;
		}

		#region IScormSourcesInfo Implementation
		public IEnumerable<IScormEntry> GetEntries()
		{
			// Directory entries are skipped, and the prefix is cut off, so "C/scorms/S1/img/a.png"
			// under prefix "C/scorms/S1/" yields "img/a.png".
			var files = _zipFile.Cast<ZipEntry>().Where(e => e.Name.StartsWith(_prefix) && !e.IsDirectory);
			foreach (ZipEntry f in files)
			{
				var relativePath = f.Name.Substring(_prefix.Length).TrimStart('/');
				yield return new ZipScormEntry(_zipFile, f, relativePath);
			}
		}

		public byte[] ComputeScormHash()
		{
			var checkSumComputer = new ChecksumComputer();
			// Files are hashed in archive order and each stream is closed after it is added;
			// unlike the folder-based version, no null is returned here.
			foreach (ZipEntry zipEntry in _zipFile.Cast<ZipEntry>().Where(e => e.Name.StartsWith(_prefix) && !e.IsDirectory))
			{
				using (var stream = _zipFile.GetInputStream(zipEntry))
				{
					checkSumComputer.AddStream(stream);
				}
			}
			return checkSumComputer.ComputeHash();
		}

		public string Code { get; private set; }

		public bool IncludeIntoCourse => true;
		#endregion
	}
}
