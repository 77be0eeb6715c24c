/*
 * Base for course sources: subclasses supply the course XML, documents and SCORM info.
 * ParseCourseXml parses that XML stream with XmlCourseDomParser and disposes it afterwards.
 * OpenSourceStream defaults to the same stream.
 */
using Calvanex.Courses.Xml;
using System.IO;

namespace Calvanex.Courses.Xml
{
  public abstract class BaseCourseSourcesInfo : ICourseSourcesInfo {

    public abstract Stream OpenCourseXml();
    public abstract IScormSourcesInfo GetScormInfo(string code);
    public abstract Docx.DocxDocument ParseDocument(string reference);
    public abstract Docx.DocxDocument ParseDescription();

    public virtual Stream OpenSourceStream() {
      return OpenCourseXml();
    }

    public virtual XmlCourseDom ParseCourseXml() {
      using (var courseStream = OpenCourseXml()) {
        var builder = new XmlCourseDomParser();
        return builder.Parse(courseStream);
      }
    }
  }
}
