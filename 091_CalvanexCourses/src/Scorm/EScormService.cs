/*
 * Packs a folder into a course package file. Pack checks that the folder exists, then writes its
 * whole tree to the root of the Course partition, the partition EScormFacade later serves from.
 */
using System.IO;
using Calvanex.Courses.Security;
using Calvanex.Courses.Package;


namespace Calvanex.Courses.Scorm {

	public class EScormService: IScormService {

		ICryptoService _cryptoService;

		public EScormService() : this(null) {}
		public EScormService(ICryptoService cryptoService) {
			_cryptoService = cryptoService ?? new CryptoService();
		}

		/// <summary>
		/// Subclasses can override this to supply another writer; Pack disposes whatever writer is
		/// returned once writing is done.
		/// </summary>
		protected virtual ICoursePackageWriter CreateWriter(string fileName) {
			return new EcpCoursePackageWriter(fileName, _cryptoService, true, true);
		}

		public void Pack(string sourceFolder, string destination) {
			if (!Directory.Exists(sourceFolder))
				throw new DirectoryNotFoundException(sourceFolder);
			using (var writer = CreateWriter(destination)) {
				writer.WriteDirectory(PackagePartitionType.Course, sourceFolder, "/");
			}
		}
	}
}
