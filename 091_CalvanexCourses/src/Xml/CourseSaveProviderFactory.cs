/*
 * Loads a catalogue document, builds course records through a CourseCatalogueAreaFactory and
 * yields one save provider per course, writing to <code>.ecp in the output directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Courses.Xml
{
    public class CourseSaveProviderFactory
    {
        /// <summary>
        /// Being virtual, a subclass can supply a differently configured area factory; a new
        /// factory, and so an empty course cache, is made on each call.
        /// </summary>
        protected virtual CourseCatalogueAreaFactory CreateCatalogueAreaFactory(StorageInfo storageInfo)
        {
            var reader = new CatalogueValueReader(Xml.CourseUtils.My);
            return new CourseCatalogueAreaFactory(reader, storageInfo);
        }

        /// <summary>
        /// Iterator method: creating the output directory and loading the document happen only when
        /// enumeration starts, and again on each new enumeration.
        /// </summary>
        public IEnumerable<CourseSaveProvider> CreateSaveProviders(string catalogueDocument, StorageInfo storageInfo, string outputDirectory,
            bool versioning, int activationNumber)
        {
            var areaFactory = CreateCatalogueAreaFactory(storageInfo);
            if (!Directory.Exists(outputDirectory))
                Directory.CreateDirectory(outputDirectory);

            var doc = System.Xml.Linq.XDocument.Load(catalogueDocument);
            var courses = areaFactory.CreateMaterials(doc, activationNumber);

            foreach (var course in courses)
            {
                string outputPath = Path.Combine(outputDirectory, String.Format("{0}.ecp", course.Code));
                yield return new CourseSaveProvider(storageInfo.GetStorageCourseInfo(course.Code), outputPath, course);
            }
        }
    }
}
