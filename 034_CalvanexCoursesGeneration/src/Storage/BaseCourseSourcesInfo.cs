/*
 * Abstract base for course source providers: subclasses supply the course XML stream and the
 * lookups, and the base parses that stream into a course DOM and also hands it out as the generic
 * source stream.
 */
using System.IO;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Docx;

namespace Calvanex.Courses.Generation.Storage
{
	public abstract class BaseCourseSourcesInfo : ICourseSourcesInfo
	{
		public abstract System.IO.Stream OpenCourseXml();

		/// <summary>
		/// Returns null, not an empty sequence, unless a subclass overrides it.
		/// </summary>
		public virtual System.Collections.Generic.IEnumerable<string> GetContentCourseZipFile()
		{
			return null;
		}

		public abstract IScormSourcesInfo GetScormInfo(string code);

		public abstract ITrainingSourcesInfo GetTrainingInfoFromStorage(string courseCode, string trainingCode);

		public abstract ITrainingSourcesInfo GetTrainingInfoFromCourse(string courseCode, string trainingCode);

		public abstract System.IO.Stream FetchPdfStream(string filename);

		public abstract DocxDocument ParseDocument(string reference);

		public virtual System.IO.Stream OpenSourceStream()
		{
			return OpenCourseXml();
		}

		/// <summary>
		/// The stream comes from the overridable OpenCourseXml and is disposed after parsing, so an
		/// override that hands out a shared stream must protect it from that disposal.
		/// </summary>
		public virtual InfoPathCourseDom ParseCourseXml()
		{
			using (var stream = this.OpenCourseXml())
				return new InfoPathCourseDomParser().Parse(stream);
		}

		public abstract DocxDocument ParseDescription();
	}
}
