/*
 * Exposes one file entry of a zipped SCORM package; each OpenStream call opens a new input stream
 * on the shared ZipFile.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Calvanex.Courses.Generation.Storage.Zip
{
	public class ZipScormEntry : IScormEntry
	{
		private ZipFile _zipFile;
		private ZipEntry _zipEntry;

		public ZipScormEntry(ZipFile zipFile, ZipEntry zipEntry, string relativePath)
		{
			_zipFile = zipFile;
			_zipEntry = zipEntry;
			RelativePath = relativePath;
		}

		#region IScormEntry Implementation
		public System.IO.Stream OpenStream()
		{
			return _zipFile.GetInputStream(_zipEntry);
		}

		public string RelativePath { get; private set; }
		#endregion
	}
}
