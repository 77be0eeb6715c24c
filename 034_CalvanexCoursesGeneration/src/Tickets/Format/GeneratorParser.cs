/*
 * Reads a ticket generator XML file into a GeneratorDocument. Ticket settings come from attributes
 * of an optional params element under the root, and each tema child of the root becomes one topic
 * with its number, share and tags. Missing or unparsable values do not fail the parse; they fall
 * back to null, 0 or the enum's default.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using Calvanex.Courses.Generation.Tickets.Format;
using Calvanex.Domain.Catalogue;



namespace Calvanex.Courses.Generation.Tickets.Format
{
	public class GeneratorParser
	{
		protected virtual string StringAttribute(XElement el, string name)
		{
			var attribute = el.Attribute(XName.Get(name));
			return attribute != null ? attribute.Value : null;
		}

		protected virtual int IntAttribute(XElement el, string name)
		{
			int value;
			// A missing attribute yields null, which TryParse rejects, so both absent and
			// non-numeric values give 0.
			if (int.TryParse(StringAttribute(el, name), out value))
				return value;

			return 0;
		}

		protected virtual T EnumAttribute<T>(XElement el, string name) where T : struct, IConvertible
		{
			if (!typeof(T).IsEnum)
				throw new ArgumentException("Generic type must be an enumerated type");

			T result;
			var attribute = el.Attribute(XName.Get(name));
			// When parsing fails or the attribute is missing, the result is default(T), the enum's
			// zero value.
			if (attribute == null || !Enum.TryParse(attribute.Value, out result))
				result = default(T);

			return result;
		}

		public GeneratorDocument Parse(string fileName)
		{
			var doc = XDocument.Load(fileName);
			var result = new GeneratorDocument
				{
					Path = fileName
				};
			var p = doc.Root.Element("params");
			if (p != null)
			{
				result.TicketsAmount = IntAttribute(p, "biletcount");
				result.TicketSize = IntAttribute(p, "vprcount");
				result.ErrorCount = IntAttribute(p, "errcount");
				result.CourseName = StringAttribute(p, "kurs");
				result.TopicDistributionType = EnumAttribute<TopicDistributionType>(p, "distributiontype");
			}
			result.Topics = doc.Root.Elements(XName.Get("tema")).Select(t => new GeneratorDocument.Topic
			{
				Tags = ParsTags(t),
				Number = IntAttribute(t, "nd"),
				Percent = IntAttribute(t, "persent")
			}).ToList();
			return result;
		}

		static System.Collections.Generic.ICollection<string> ParsTags(XContainer topic)
		{
			var tags = topic.Element("tags");
			if (tags == null)
			{
				return new System.Collections.ObjectModel.Collection<string>();
			}
			// Descendants finds tag elements at any depth under tags; blank entries are dropped
			// and the rest trimmed, so " a " becomes "a".
			return tags.Descendants(XName.Get("tag")).Where(e => !String.IsNullOrWhiteSpace(e.Value)).Select(e => e.Value.Trim()).ToList();
		}
	}
}
