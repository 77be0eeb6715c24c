/*
 * Turns an XML document into a report by running an XSLT file from disk over it and writing the
 * result to the caller's stream. Subclasses supply the folder under the platform root, the source
 * document and the stylesheet arguments, and the stylesheet is reloaded on every call.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Xsl;
using Calvanex.Briefing.Domain;
using JALNOTIX.Core;

namespace Calvanex.Briefing.Journal
{
	public abstract class BaseReportGenerator : IReportGenerator
	{
		private readonly string _reportFileName;

		protected BaseReportGenerator(string reportFileName)
		{
			_reportFileName = reportFileName;
		}

		public void GenerateToStream(Stream stream)
		{
			XslCompiledTransform xslt = CreateXsltTransform();
			if (xslt == null)
			{
				return;
			}

			XDocument doc = GetDocument();
			if (doc == null)
			{
				return;
			}

			using (var reader = doc.CreateReader())
			{
				xslt.Transform(reader, GetXsltArguments(), stream);
			}
		}

		private XslCompiledTransform CreateXsltTransform()
		{
			string reportsDirectory = Path.Combine(PlatformPaths.Default.Root, GetReportsDirectoryName());
			if (!Directory.Exists(reportsDirectory))
			{
				return null;
			}

			// A missing folder gives no output, but a missing file inside an existing folder
			// throws from FileMode.Open.
			using (var fileStream = new FileStream(Path.Combine(reportsDirectory, _reportFileName), FileMode.Open, FileAccess.Read))
			{
				return XslCompiledTransformFactory.CreateFromStream(fileStream);
			}
		}

		protected abstract string GetReportsDirectoryName();

		protected abstract XsltArgumentList GetXsltArguments();

		protected abstract XDocument GetDocument();
	}
}
