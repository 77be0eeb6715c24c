/*
 * Writes exam areas as an XML document to a stream: one `area` element per entry, with `code` and
 * `title` attributes, under an `exam-areas` root.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Linq;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public class XmlExamAreasListSerializer : IExamAreasListSerializer
	{
		private const string RootName = "exam-areas";
		private const string AreaName = "area";
		private const string AreaCodeName = "code";
		private const string AreaTitleName = "title";

		#region IExamAreasListSerializer Members

		public void Serialize(IEnumerable<ExamAreaEntry> areas, Stream stream)
		{
			// The entries are enumerated once, while the tree is built. A null `Code` or `Name`
			// makes the `XAttribute` constructor throw before anything is written.
			var doc = new XDocument(
				new XElement(RootName,
					areas
					.Select(a =>
						new XElement(AreaName,
							new XAttribute(AreaCodeName, a.Code),
							new XAttribute(AreaTitleName, a.Name)
						)
					)
				)
			);

			doc.Save(stream);
		}

		#endregion
	}
}
