/*
 * Builds web.config content in memory. New starts an empty configuration element, section methods
 * add or reuse nested elements, and AsBytes returns the XML as UTF-8. GlobalizationSectionBuilder
 * writes attributes on the system.web/globalization element, and each of its setters returns the
 * builder for chaining.
 */
using System;
using System.Xml.Linq;
using System.Text;
using System.Globalization;

namespace JALNOTIX.Core.Web
{

	public class WebConfigBuilder
	{
		XDocument _doc;

		WebConfigBuilder()
		{
			_doc = new XDocument(new XElement(XName.Get("configuration")));
		}

		/// <summary>
		/// Walks a slash-separated path from the root, reusing the first existing child of each
		/// name and creating missing ones, so system.web/globalization yields
		/// configuration/system.web/globalization and repeated calls return the same element.
		/// </summary>
		XElement Section(string path)
		{
			var names = path.Split('/');
			var element = _doc.Root;
			foreach (var n in names)
			{
				var name = XName.Get(n);
				var child = element.Element(name);
				if (child == null)
				{
					child = new XElement(name);
					element.Add(child);
				}
				element = child;
			}
			return element;
		}

		public static WebConfigBuilder New()
		{
			return new WebConfigBuilder();
		}

		public byte[] AsBytes()
		{
			// XDocument.ToString emits no XML declaration, so the bytes start directly with the
			// configuration element.
			return Encoding.UTF8.GetBytes(_doc.ToString());
		}
		
		public WebConfigBuilder Globalization(Action<GlobalizationSectionBuilder> build)
		{
			var builder = new GlobalizationSectionBuilder(Section("system.web/globalization"));
			build(builder);
			return this;
		}

		public WebConfigBuilder Globalization(Encoding enc, CultureInfo ci)
		{
			// Uses one encoding for both requests and responses and one culture for both culture
			// and uiCulture, e.g. UTF-8 and ru-RU give requestEncoding and responseEncoding utf-8
			// with culture and uiCulture ru-RU.
			return Globalization(b => b.Encodings(enc).Cultures(ci));
		}
	}

	public class GlobalizationSectionBuilder :SectionBuilder
	{
		internal GlobalizationSectionBuilder(XElement globalizationElement): base(globalizationElement)
		{
			
		}

		public GlobalizationSectionBuilder Encodings(Encoding enc){
			return RequestEncoding(enc).ResponseEncoding(enc);
		}

		public GlobalizationSectionBuilder Cultures(CultureInfo ci){
			return Culture(ci).UICulture(ci);
		}

		public GlobalizationSectionBuilder RequestEncoding(Encoding enc){
			base.SetAttribute("requestEncoding", enc.WebName);
			return this;
		}
		public GlobalizationSectionBuilder ResponseEncoding (Encoding enc){
			base.SetAttribute("responseEncoding", enc.WebName);
			return this;
		}

		public GlobalizationSectionBuilder Culture(CultureInfo ci)
		{
			base.SetAttribute("culture", ci.Name);
			return this;
		}

		public GlobalizationSectionBuilder UICulture(CultureInfo ci)
		{
			base.SetAttribute("uiCulture", ci.Name);
			return this;
		}
	}
}
