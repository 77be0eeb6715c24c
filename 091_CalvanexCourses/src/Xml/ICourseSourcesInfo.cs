/*
 * Sources for building a course: the course XML, Word documents by reference, the description, and
 * SCORM sources by code.
 */
using System.IO;

namespace Calvanex.Courses.Xml {
	using Docx;

	public interface ICourseSourcesInfo {
		Stream OpenCourseXml();
		Stream OpenSourceStream();
		
		XmlCourseDom ParseCourseXml();
		
		DocxDocument ParseDocument(string reference);
		DocxDocument ParseDescription();

		IScormSourcesInfo GetScormInfo(string code);
	}
}
