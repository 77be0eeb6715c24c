/*
 * Builds an XML internship log from internship records and turns it into the final document with
 * an XSLT stylesheet embedded in the assembly. GenerateToStream takes the lazily loaded
 * stylesheet, builds the source document with GetDocument, then transforms it into the given
 * stream. GetDocument sorts the internships and hands each to GetInternshipXmlContent, which uses
 * the worker and instructor helpers for the nested elements. CreateTransform and GetDocument are
 * virtual, so a subclass can swap the stylesheet or the source XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Properties;

namespace Calvanex.Briefing.Journal
{
	public class InternshipLogGenerator
	{
		private readonly Assembly _assembly;
		/// <summary>
		/// Created on first use and then reused by every call; if the resource is missing, null is
		/// cached and each call writes nothing.
		/// </summary>
		private readonly Lazy<XslCompiledTransform> _transform;

		public InternshipLogGenerator()
		{
			_assembly = typeof(InternshipLogGenerator).Assembly;
			_transform = new Lazy<XslCompiledTransform>(CreateTransform);
		}

		protected virtual XslCompiledTransform CreateTransform()
		{
			using (var stream = _assembly.GetManifestResourceStream("Calvanex.Briefing.Resources.InternshipLog.xslt"))
			{
				if (stream == null)
				{
					return null;
				}

				using (var reader = XmlReader.Create(stream))
				{
					var transform = new XslCompiledTransform();
					transform.Load(reader);
					return transform;
				}
			}
		}

		protected virtual XDocument GetDocument(IEnumerable<Internship> internships, DateTime date, string department)
		{
			var root = new XDocument(
				new XElement("report", new XAttribute("date", FormatCellDateValue(date))));

			root.Root.Add(new XElement("department", department));

			// Sorted by last name, first name, middle name (null counts as empty, so it sorts
			// first) and start date; ToArray builds all elements before they are added.
			root.Root.Add(
				new XElement("internships",
					internships
						.OrderBy(i => i.Worker.SecondName)
						.ThenBy(i => i.Worker.Name)
						.ThenBy(i => i.Worker.ThirdName ?? string.Empty)
						.ThenBy(i => i.StartDate)
						.Select(i => new XElement("internship", GetInternshipXmlContent(i)))
						.ToArray()));

			return root;
		}

		public void GenerateToStream(IEnumerable<Internship> internships, DateTime date, string department, System.IO.Stream stream)
		{
			XslCompiledTransform xslt = _transform.Value;
			if (xslt == null)
			{
				return;
			}

			XDocument doc = GetDocument(internships, date, department);
			if (doc == null)
			{
				return;
			}

			using (var reader = doc.CreateReader())
			{
				xslt.Transform(reader, null, stream);
			}
		}

		/// <summary>
		/// The same configured format is used for the report date and for every date attribute.
		/// </summary>
		private static string FormatCellDateValue(DateTime date)
		{
			return date.ToString(Settings.Default.InternshipLogCellDateFormat);
		}

		private object[] GetInternshipXmlContent(Internship internship)
		{
			if (internship == null)
			{
				throw new ArgumentNullException("internship");
			}

			return new object[]
			{
				new XAttribute("start-date", FormatCellDateValue(internship.StartDate)),
				new XAttribute("end-date", FormatCellDateValue(internship.EndDate)),
				new XAttribute("exam-date", FormatCellDateValue(internship.ExamPlannedDate)),
				new XAttribute("profession", Convert.ToString(string.Join(", ", internship.Professions))),
				new XAttribute("shift-count", Convert.ToString(internship.ShiftCount)),
				new XElement("worker", GetWorkerXmlContent(internship.Worker)),
				new XElement("mentor", GetWorkerXmlContent(internship.Mentor)),
				new XElement("instructor", GetInstructorXmlContent(internship.ResponsibleInstructors))
			};
		}

		private object[] GetWorkerXmlContent(Worker worker)
		{
			if (worker == null)
			{
				throw new ArgumentNullException("worker");
			}

			return new[]
			{
				new XAttribute("first-name", worker.Name),
				new XAttribute("mid-name", worker.ThirdName ?? string.Empty),
				new XAttribute("last-name", worker.SecondName)
			};
		}

		/// <summary>
		/// Instructor full names are joined with semicolons, e.g. two instructors A and B give
		/// name="A;B"; an empty collection gives an empty name, while null throws.
		/// </summary>
		private static object[] GetInstructorXmlContent(ICollection<Instructor> instructors)
		{
			if (instructors == null)
			{
				throw new ArgumentNullException("instructor");
			}
			return new[]
			{
				new XAttribute("name", string.Join(";", instructors.Select(x=>x.FullName).ToArray()))
			};

		}
	}
}
