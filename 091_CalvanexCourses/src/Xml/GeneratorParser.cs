/*
 * Reads a ticket generation XML file into a GeneratorDocument. Counts and the course name come
 * from the root's "params" element, and one Topic comes from each "tema" child of the root.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
	public class GeneratorParser
	{
		protected virtual string StringAttribute(XElement el, string name) {
			XAttribute attr = el.Attribute(XName.Get(name));
			if (attr == null) return null;
			return attr.Value;
		}

		protected virtual int IntAttribute(XElement el, string name) {
			string text = StringAttribute(el, name);
			int res;
			// A missing or non-numeric attribute gives 0, since TryParse fails on null.
			if (int.TryParse(text, out res)) return res;
			return 0;
		}


		public GeneratorDocument Parse(string fileName) {
			XDocument doc = XDocument.Load(fileName);
			var retval = new GeneratorDocument {	Path = fileName	} ;
			XElement paramsNode = doc.Root.Element("params");
			// Without "params", the counts stay 0 and CourseName stays null.
			if (paramsNode != null) {
				retval.TicketsAmount = IntAttribute(paramsNode, "biletcount");
				retval.TicketSize = IntAttribute(paramsNode, "vprcount");
				retval.ErrorCount = IntAttribute(paramsNode, "errcount");
				retval.CourseName = StringAttribute(paramsNode, "kurs");
			}
			retval.Topics = doc.Root.Elements(XName.Get("tema")).Select(t => new GeneratorDocument.Topic {
				Number = IntAttribute(t, "nd"), 
				Percent = IntAttribute(t, "persent")
			}).ToList();
			return retval;
		}
	}
}
