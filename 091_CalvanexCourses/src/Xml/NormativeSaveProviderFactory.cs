/*
 * Produces one NormativeSaveProvider per selected course number in a catalogue, where the numbers
 * are integer normative ids. The base class supplies the traversal, with missing area GUIDs
 * throwing and the root node optional. A cache keyed by id merges repeats, so each normative is
 * created once and collects every area it appears under.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
    public class NormativeSaveProviderFactory : CourseAreaFactory<NormativeSaveProvider>
    {
        #region fields

        private string _outputDirectory;
        private string _connectionString;
        private string _urlPrefix;
        /// <summary>
        /// Id to provider; never cleared, so an id seen in an earlier call on this instance is
        /// skipped later.
        /// </summary>
        private IDictionary<int, NormativeSaveProvider> _normativesCache;

        #endregion

        #region constructors

        public NormativeSaveProviderFactory(string outputDirectory, string connectionString, string urlPrefix, bool hasRootNode)
            : base(new CatalogueValueReader(CourseUtils.My), true, hasRootNode)
        {
            _outputDirectory = outputDirectory;
            _connectionString = connectionString;
            _urlPrefix = urlPrefix;
            _normativesCache = new Dictionary<int, NormativeSaveProvider>();
        }

        #endregion

        #region methods

        protected override NormativeSaveProvider CreateMaterial(XElement element, CourseArea parentArea, int order, int activationNumber)
        {
            var selected = ValueReader.IsSelected(element);
            if (!selected)
                return null;

            var code = ValueReader.CourseNumber(element);
            if (code == null)
                return null;

            var areaCode = ValueReader.AreaCode(element);
            // int.Parse throws for a non-numeric or out-of-range number; ids compare as integers,
            // so "007" and "7" share one provider.
            int normativeId = int.Parse(code);
            NormativeSaveProvider normativeProvider;
            // A repeat adds its area once per distinct area and returns null; the activation
            // number of the first occurrence stays.
            if (_normativesCache.TryGetValue(normativeId, out normativeProvider))
            {
                if (!normativeProvider.Areas.Any(a => a.Area.Equals(parentArea)))
                    normativeProvider.Areas.Add(new CourseAreaReference(parentArea, areaCode, order));
                
                return null;
            }
            
            normativeProvider = new NormativeSaveProvider(_outputDirectory, _connectionString, _urlPrefix, normativeId, activationNumber);
            normativeProvider.Areas.Add(new CourseAreaReference(parentArea, areaCode, order));

            _normativesCache.Add(normativeId, normativeProvider);
            return normativeProvider;
        }

        #endregion
    }
}
