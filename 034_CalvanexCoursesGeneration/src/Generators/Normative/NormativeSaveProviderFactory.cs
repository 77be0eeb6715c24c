/*
 * Turns selected catalogue elements into NormativeSaveProvider instances and creates at most one
 * provider per document id. A repeated document only adds its extra parent area to the existing
 * provider, so each package is generated once but is listed under every area that selects it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.InfoPath;

namespace Calvanex.Courses.Generation.Generators.Normative
{
    public class NormativeSaveProviderFactory : CourseAreaFactory<NormativeSaveProvider>
    {
        private string _outputDirectory;
        private string _connectionString;
        private string _urlPrefix;
        /// <summary>
        /// Keyed by document id, this cache lives as long as the factory, so deduplication covers
        /// every element the factory processes.
        /// </summary>
        IDictionary<int, NormativeSaveProvider> _normativesCache;

        public NormativeSaveProviderFactory(string outputDirectory, string connectionString, string urlPrefix, bool hasRootNode) : base(true, hasRootNode)
        {
            _outputDirectory = outputDirectory;
            _connectionString = connectionString;
            _urlPrefix = urlPrefix;
            _normativesCache = new Dictionary<int, NormativeSaveProvider>();
        }

        /// <summary>
        /// Returns null for unselected elements, for elements without a course number, and for
        /// repeated documents; only the first occurrence yields a provider.
        /// </summary>
        protected override NormativeSaveProvider CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber)
        {
            if (!CatalogueValueReader.Default.IsSelected(element))
            {
                return null;
            }
            string courseNumber = CatalogueValueReader.Default.CourseNumber(element);
            if (courseNumber == null)
            {
                return null;
            }

            string areaCode = CatalogueValueReader.Default.AreaCode(element);
            // The course number is read as the numeric database document id, and non-numeric text
            // throws FormatException.
            int documentId = int.Parse(courseNumber);
            NormativeSaveProvider normativeProvider;
            if (_normativesCache.TryGetValue(documentId, out normativeProvider))
            {
                // An area that is already listed is not added twice, so the area code and order
                // from its first listing stay.
                if (!normativeProvider.Areas.Any(a => a.Area.Equals(parentArea)))
                {
                    normativeProvider.Areas.Add(new CourseAreaReference(parentArea, areaCode, order));
                }

                return null;
            }

            // The activation number from a document's first occurrence is the one kept for that
            // document.
            normativeProvider = new NormativeSaveProvider(_outputDirectory, _connectionString, _urlPrefix, documentId, activationNumber);
            normativeProvider.Areas.Add(new CourseAreaReference(parentArea, areaCode, order));
            _normativesCache.Add(documentId, normativeProvider);
            return normativeProvider;
        }
    }
}
