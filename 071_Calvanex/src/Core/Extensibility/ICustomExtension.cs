using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Defines an extension with custom content
    /// </summary>
    public interface ICustomExtension
    {
        /// <summary>
        /// Parses an extension from the element of XML
        /// </summary>
        /// <param name="element">XML element</param>
        void Parse(XElement element);
    }
}
