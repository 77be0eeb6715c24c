/*
 * Writes a directory of prepared course files into a package partition, ordered by the seven-digit
 * number each file name starts with, and stores each file under its name with that numeric prefix
 * removed.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;

namespace Calvanex.Courses.Generation.Packages
{
	public class EcpCoursePreparedWriter : EcpCoursePackageWriter
	{
		private static readonly string[] _notAllowedFiles;
		private static readonly Regex _pathConversionRegEx;

		public EcpCoursePreparedWriter(string fileName, ICryptoService cryptoService, bool createNew)
			: base(fileName, cryptoService, createNew)
		{
		}

		static EcpCoursePreparedWriter()
		{
			// Compared against the lower-cased file name, so "Thumbs.db" and "Desktop.ini" are
			// skipped as well.
			_notAllowedFiles = new[] { "thumbs.db", "desktop.ini" };
			_pathConversionRegEx = new Regex(@"^\d{7}_(?<name>.+)$");
		}

		protected override PackageFile CreateFile(PackagePartitionType partition, string targetPath, int offset, int length)
		{
			var file = base.CreateFile(partition, targetPath, offset, length);
			// A name made of seven digits, an underscore and a rest keeps only the rest, so
			// "0000012_intro.html" becomes "intro.html"; any other name is left unchanged.
			return new PackageFile(_pathConversionRegEx.Replace(
				file.Name, m => m.Groups["name"].ToString()), file);
		}

		public override void WriteDirectory(PackagePartitionType partition, string directoryPath, string targetPath)
		{
			EnsureNotFinalized(partition);
			foreach (var file in Directory
				.GetFiles(directoryPath, "*.*", SearchOption.AllDirectories)
				.Where(f => !_notAllowedFiles.Contains(Path.GetFileName(f).ToLower()))
				.OrderBy(f => int.Parse(Path.GetFileName(f).Substring(0, 7))))
			{
				var path = file.Substring(directoryPath.Length)
					.Trim(Path.DirectorySeparatorChar);
				WriteFile(partition, file, string.Join("/", targetPath.TrimEnd('/'), path.Replace(Path.DirectorySeparatorChar, '/')));
			}
			CreateDirectory(partition, targetPath);
		}
	}
}
