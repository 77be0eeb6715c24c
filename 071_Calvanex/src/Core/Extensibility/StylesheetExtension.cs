using System;
using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements a stylesheet extension.
    /// </summary>
    public class StylesheetExtension : ICustomExtension
    {
        #region Attributes

        /// <summary>
        /// Gets the path to the stylesheet file.
        /// </summary>
        public string Path { get; private set; }

        #endregion
        #region Methods

        /// <summary>
        /// Only a "css" element with a non-blank src sets Path. Any other element leaves Path
        /// unchanged, which may still be null.
        /// </summary>
        public void Parse(XElement element)
        {
            if (!element.Name.Equals(XName.Get("css"))) return;
            var attSrc = element.Attribute(XName.Get("src"));
            if (attSrc == null || String.IsNullOrWhiteSpace(attSrc.Value)) return;
            Path = attSrc.Value;
        }

        #endregion
    }
}
