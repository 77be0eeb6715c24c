using System;
using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Implements a script extension.
    /// </summary>
    public class ScriptExtension : ICustomExtension
    {
        #region Attributes

        /// <summary>
        /// Gets the path to the script file.
        /// </summary>
        public string Path { get; private set; }

        #endregion
        #region Methods

        /// <summary>
        /// Only a "js" element with a non-blank src sets Path. Any other element leaves Path
        /// unchanged, which may still be null.
        /// </summary>
        public void Parse(XElement element)
        {
            if (!element.Name.Equals(XName.Get("js"))) return;
            var attSrc = element.Attribute(XName.Get("src"));
            if (attSrc == null || String.IsNullOrWhiteSpace(attSrc.Value)) return;
            Path = attSrc.Value;
        }

        #endregion
    }
}
