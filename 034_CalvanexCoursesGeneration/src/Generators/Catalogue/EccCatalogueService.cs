/*
 * Turns an XML catalogue document into a catalogue DTO and writes it, with the current local time,
 * into a course package. The package writer comes from CreateWriter, which subclasses can
 * override. The output's directory is created first when missing.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Storage.FileSystem;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	[Obsolete]
	public class EccCatalogueService : ICatalogueService
	{
		private readonly ICryptoService _cryptoService;

		public EccCatalogueService(ICryptoService cryptoService)
		{
			_cryptoService = cryptoService;
		}
		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePackageWriter(fileName, _cryptoService, true);
		}
		public void Create(string output, string input, Domain.Catalogue.MaterialType type, StorageInfo storageInfo)
		{
			// A bare file name gives an empty directory name, so nothing is created for it.
			string path = Path.GetDirectoryName(output);
			if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			var document = XDocument.Load(input);

			var factory = new CatalogueDtoFactory(storageInfo, true);
			var dto = factory.CreateCatalogue(document, type);

			using (var writer = CreateWriter(output))
			{
				// The timestamp and the catalogue go into the Course partition as two separate
				// objects.
				writer.WriteObject(PackagePartitionType.Course, "/.timeStamp", DateTime.Now);
				writer.WriteObject(PackagePartitionType.Course, "/.catalogue", dto);
			}
		}
	}
}
