/*
 * Action result that runs an XSLT template over an XDocument and streams the output with content
 * type application/octet-stream. Parameters come from a dictionary or from an object's public
 * properties. Each one becomes an XSLT parameter in the empty namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Linq;
using System.Web.Hosting;
using System.Xml;
using System.Xml.Xsl;
using System.Web;
using System.Reflection;
using System.IO;

namespace Calvanex.Core.Mvc
{
	public class XsltResult : FileResult
	{
		private XDocument _doc;
		private string _template;
		private IDictionary<string, object> _args;
		public XsltResult(string template, XDocument doc, IDictionary<string, object> args)
			: base("application/octet-stream")
		{
			_template = template;
			_args = args;
			_doc = doc;
		}

		public XsltResult(string template, XDocument doc, object args)
			: this(template, doc, GetArguments(args))
		{
		}

		public XsltResult(string template, XDocument doc)
			: this(template, doc, new Dictionary<string, object>(0))
		{
		}

		protected static IDictionary<string, object> GetArguments(object obj)
		{
			return obj.GetType()
				.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
				.ToDictionary(k => k.Name.ToLower(), k => k.GetValue(obj, null));
		}

		protected override void WriteFile(HttpResponseBase response)
		{
			XsltArgumentList arguments = new XsltArgumentList();
			foreach (var pair in _args)
				arguments.AddParam(pair.Key, "", pair.Value);


			// The template is opened through the virtual path provider and compiled anew on every
			// execution.
			using (Stream stream = VirtualPathProvider.OpenFile(_template))
			using (XmlReader xsltReader = XmlReader.Create(stream))
			{
				XslCompiledTransform transform = new XslCompiledTransform();
				transform.Load(xsltReader);
				using (XmlWriter writer = XmlWriter.Create(response.OutputStream))
				using (XmlReader xmlReader = _doc.CreateReader())
				{
					transform.Transform(xmlReader, arguments, writer);
					writer.Flush();
				}
			}
		}
	}
}
