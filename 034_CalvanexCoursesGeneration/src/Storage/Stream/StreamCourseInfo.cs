/*
 * Serves a course held entirely in one caller-supplied stream. The XML is read from that stream
 * and parsed once, the other source lookups return null or throw, and the interface method builds
 * the catalogue record for a user-uploaded course.
 */
using System;
using System.IO;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Courses;
using Calvanex.Docx;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Storage.Stream
{
	public class StreamCourseInfo : BaseCourseSourcesInfo, ISelfContainedCourseSourcesInfo
	{
		private readonly System.IO.Stream _courseStream;
		private readonly Guid _guid;
		private readonly int _version;
		private Lazy<InfoPathCourseDom> _courseXml;

		public StreamCourseInfo(System.IO.Stream courseStream, Guid guid, int version)
		{
			_guid = guid;
			_courseStream = courseStream;
			// A version of 0 is stored as 1, so the record never carries version 0.
			_version = version == 0 ? 1 : version;
			// The base parser calls back into this class's OpenCourseXml; the Lazy caches the
			// resulting DOM so later ParseCourseXml calls reuse it instead of reading the stream
			// again.
			_courseXml = new Lazy<InfoPathCourseDom>(() => base.ParseCourseXml());
		}

		public override System.IO.Stream OpenCourseXml()
		{
			// Rewound when seekable, so a caller after parsing reads from the start.
			if (_courseStream.CanSeek)
				_courseStream.Position = 0;
			// The stream is wrapped so the base parser's using block disposes only the wrapper,
			// and the shared stream stays open for later calls.
			return new ReadOnlyNotDisposableStream(_courseStream);
		}

		public override InfoPathCourseDom ParseCourseXml()
		{
			return _courseXml.Value;
		}

		public override IScormSourcesInfo GetScormInfo(string code)
		{
			return null;
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromStorage(string courseCode, string trainingCode)
		{
			return null;
		}

		public override ITrainingSourcesInfo GetTrainingInfoFromCourse(string courseCode, string trainingCode)
		{
			return null;
		}

		public override System.IO.Stream FetchPdfStream(string filename)
		{
			throw new System.NotSupportedException();
		}

		public override DocxDocument ParseDocument(string reference)
		{
			return null;
		}

		public override DocxDocument ParseDescription()
		{
			return null;
		}

		CourseInfo ISelfContainedCourseSourcesInfo.CreateCourseInfo(InfoPathCourseDom dom)
		{
			var info = new CourseInfo(_guid, _version, DateTime.Now, dom.Code, dom.Name, CourseSource.CreatedByUser, CourseType.Course, new[] { new CourseAreaReference(CourseArea.PersonalUploadedExamArea, null, (int)DateTime.Now.Ticks) }, dom.IsQuestionnaire);
			// Each call stores a new random GUID under the hash key, so two records built from the
			// same stream differ there.
			info.Params["hash"] = Guid.NewGuid().ToString();
			return info;
		}
	}
}
