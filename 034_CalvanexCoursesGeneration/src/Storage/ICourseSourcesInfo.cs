/*
 * Declares how a course's sources are read. It offers raw streams for the course XML and the
 * source, parsed forms of the course XML, the description and referenced docx documents, lookups
 * of SCORM and training sources by code, PDF streams by file name, and a list of strings taken
 * from the course zip.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses;
using Calvanex.Docx;

namespace Calvanex.Courses.Generation.Storage
{
    public interface ICourseSourcesInfo
    {
        System.IO.Stream OpenCourseXml();
        System.IO.Stream OpenSourceStream();
        InfoPathCourseDom ParseCourseXml();
        DocxDocument ParseDocument(string reference);
        DocxDocument ParseDescription();
        IScormSourcesInfo GetScormInfo(string code);
        ITrainingSourcesInfo GetTrainingInfoFromStorage(string courseCode, string trainingCode);
        ITrainingSourcesInfo GetTrainingInfoFromCourse(string courseCode, string trainingCode);
        System.IO.Stream FetchPdfStream(string filename);
        IEnumerable<string> GetContentCourseZipFile();
    }
}
