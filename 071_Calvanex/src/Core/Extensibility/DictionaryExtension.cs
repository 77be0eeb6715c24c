/*
 * Collects string parameters for an extension from XML. It takes the attributes of an 'extension'
 * element itself and of its 'params' child elements, keyed by local name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements a dictionary extension.
    /// </summary>
    public class DictionaryExtension : ICustomExtension
    {
        #region Members

        public DictionaryExtension() : this(null)
        { }
        public DictionaryExtension(JALNOTIX.Core.IModule extender)
        {
            // Keys compare case-insensitively, so "Src" and "src" are the same parameter.
            Parameters = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            this.Extender = extender;
        }

        #endregion
        #region Attributes

        /// <summary>
        /// Gets the source information.
        /// </summary>
        public JALNOTIX.Core.IModule Extender { get; private set; }

        /// <summary>
        /// Gets a list of parameters.
        /// </summary>
        public IDictionary<string, string> Parameters { get; private set; }

        #endregion
        #region Methods

        public void Parse(XElement element)
        {
            IEnumerable<XAttribute> atts = Enumerable.Empty<XAttribute>();
            if (element.Name.Equals(XName.Get("extension")))
                atts = element.Attributes();
            // Union compares attributes by reference, so nothing is dropped. Because later entries
            // overwrite earlier ones, the element's own attributes win over params attributes, and
            // among params the last one wins. Parameters is never cleared, so repeated Parse calls
            // merge their results.
            atts = element.Elements(XName.Get("params")).Attributes().Union(atts);
            foreach (XAttribute att in atts)
            {
                Parameters[att.Name.LocalName] = att.Value;
            }
        }

        #endregion
    }
}
