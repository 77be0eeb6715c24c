using System.Xml.Linq;

namespace Calvanex.Core.Extensibility
{
    /// <summary>
    /// Reads a manifest element's attribute as the extender does: its value, or null when the
    /// element does not have it.
    /// </summary>
    public static class XElementExtensions
    {
        public static string AttributeValue(this XElement element, string name)
        {
            var attribute = element.Attribute(XName.Get(name));
            return attribute == null ? null : attribute.Value;
        }
    }
}
