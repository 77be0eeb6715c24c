/*
 * Packs an existing folder into a package. It checks that the folder exists, then copies its whole
 * tree into the root of the restricted partition through an EcpCoursePackageWriter built with the
 * crypto service.
 */
using System.IO;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;

namespace Calvanex.Courses.Generation.Generators.Scorm
{
	public class EScormService: IScormService
        {
		private readonly ICryptoService _cryptoService;
		
		public EScormService(): this(null)
		{
		}

		/// <summary>
		/// When no crypto service is passed, a new CryptoService is used.
		/// </summary>
		public EScormService(ICryptoService cryptoService)
		{
			_cryptoService = cryptoService ?? new CryptoService();
		}

		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePackageWriter(fileName, _cryptoService, true);
		}

		public void Pack(string sourceFolder, string destination)
		{
			if (!Directory.Exists(sourceFolder))
				throw new DirectoryNotFoundException(sourceFolder);
			using (var writer = this.CreateWriter(destination))
			{
				writer.WriteDirectory(PackagePartitionType.RESTRICTED, sourceFolder, "/");
			}
		}
	}
}
