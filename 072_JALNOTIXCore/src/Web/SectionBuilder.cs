using System.Xml.Linq;

namespace JALNOTIX.Core.Web
{
	/// <summary>
	/// Base of the web.config section builders: sets attributes on the section's element.
	/// </summary>
	public abstract class SectionBuilder
	{
		private readonly XElement _element;

		protected SectionBuilder(XElement element)
		{
			_element = element;
		}

		protected void SetAttribute(string name, string value)
		{
			_element.SetAttributeValue(XName.Get(name), value);
		}
	}
}
