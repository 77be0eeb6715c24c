/*
 * Treats a caller-supplied XML stream as a course with no documents, description or SCORM
 * packages. OpenCourseXml hands out that one stream each time, and ParseCourseXml disposes it, so
 * parsing works once per instance.
 */
using System.IO;
using System.Xml;
using Calvanex.Docx;
using System;

namespace Calvanex.Courses.Xml {
  public class StreamCourseInfo : BaseCourseSourcesInfo, ISelfContainedCourseSourcesInfo, ICourseSourcesInfo {
    private Stream _courseStream;
    private Guid _guid;

    public StreamCourseInfo(Stream courseStream, Guid guid) {
      _guid = guid;
      _courseStream = courseStream;
    }

    public override Stream OpenCourseXml() {
      return _courseStream;
    }

    public override IScormSourcesInfo GetScormInfo(string code) {
      return null;
    }

    public override DocxDocument ParseDocument(string reference) {
      return null;
    }

    public override DocxDocument ParseDescription() {
      return null;
    }

    CourseInfo ISelfContainedCourseSourcesInfo.CreateCourseInfo(XmlCourseDom dom) {
      // Version 1, placed in the personal uploaded exam area, with an order taken from the current
      // tick count truncated to int.
      return new CourseInfo(_guid, 1, DateTime.Now, dom.Code, dom.Name, CourseSource.CreatedByUser, CourseType.Course, new CourseAreaReference[]{
                  new CourseAreaReference(CourseArea.PersonalUploadedExamArea, null, (int) DateTime.Now.Ticks)}
      );
    }
  }
}
