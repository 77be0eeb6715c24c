/*
 * Loads the XML catalogue and asks a catalogue area factory, chosen by the overridable
 * CreateCatalogueAreaFactory, for course infos under an activation number. It yields one
 * CourseSaveProvider per course, each with an output path in outputDirectory. All providers share
 * the factory's encryption flag.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.Storage.FileSystem;

namespace Calvanex.Courses.Generation.Generators.Course
{
	public class CourseSaveProviderFactory
	{
		private readonly bool _encrypted;

		public CourseSaveProviderFactory(bool encrypted)
		{
			_encrypted = encrypted;
		}

		protected virtual CourseCatalogueAreaFactory CreateCatalogueAreaFactory(StorageInfo storageInfo)
		{
			return new CourseCatalogueAreaFactory(storageInfo);
		}

		/// <summary>
		/// As an iterator, this creates the directory and loads the document only when enumeration
		/// begins, not when it is called.
		/// </summary>
		public IEnumerable<CourseSaveProvider> CreateSaveProviders(string catalogueDocument, StorageInfo storageInfo, string outputDirectory, 
			int activationNumber)
		{
			var catalogueAreaFactory = CreateCatalogueAreaFactory(storageInfo);

			if (!Directory.Exists(outputDirectory))
			{
				Directory.CreateDirectory(outputDirectory);
			}

			var document = XDocument.Load(catalogueDocument);

			var infoList = catalogueAreaFactory.CreateMaterials(document, activationNumber);
			foreach (var info in infoList)
			{
				// A training course with code T1 gets T1.etp; every other type gets an .ecp name,
				// e.g. T1.ecp.
				string extension = info.Type == CourseType.Training ? "etp" : "ecp";
				var outputPath = Path.Combine(outputDirectory, info.Code + "." + extension);
				yield return new CourseSaveProvider(storageInfo.GetStorageCourseInfo(info.Code), outputPath, _encrypted, info);
			}
		}
	}
}
