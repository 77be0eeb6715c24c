/*
 * Writes a catalogue package. The parent folder of the output path is created when missing, then a
 * timestamp and the catalogue stub go into the Course partition, in that order, before the writer
 * is disposed.
 */
using System;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using System.IO;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses
{
	public class EccCatalogueService : ICatalogueService
	{
		#region Constructors

		public EccCatalogueService (ICryptoService cryptoService)
		{
			_cryptoService = cryptoService;
		}

		#endregion

		#region Protected helpers

		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePackageWriter (fileName, _cryptoService, true, true);
		}

		#endregion

		#region Private members

		private ICryptoService _cryptoService;

		#endregion

		#region ICatalogueService implementation

		public void Create(string output, Stubs.CatalogueStub catalogue)
		{
			string directory = Path.GetDirectoryName (output);
			// A bare file name gives an empty directory name, which is skipped.
			if (!string.IsNullOrEmpty (directory) && !Directory.Exists (directory))
				Directory.CreateDirectory (directory);
			using (var writer = CreateWriter (output)) {
				writer.WriteObject (
					PackagePartitionType.Course,
					"/.timeStamp",
					DateTime.Now);
				writer.WriteObject (
					PackagePartitionType.Course,
					"/.catalogue",
					catalogue);
			}
		}

		#endregion
	}
}
