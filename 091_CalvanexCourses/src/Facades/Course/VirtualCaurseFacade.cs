/*
 * Stands in as a course facade for a course built from a tag rather than from a package file.
 * Everything is set once in the constructor. MaxErrors goes into the tickets info, and a single
 * ticket holds as many placeholder question ids as the course should ask. Every package-related
 * member returns null or an empty provider, and the lifecycle methods do nothing.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Exam;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Facades.Course
{
	/// <summary>
	/// The facade of a course generated from a tag: it has no package file. Its one ticket counts
	/// the course's questions (the questions themselves are drawn when an attempt is made, from the
	/// courses of the profiles that carry the tag); its tickets info carries MaxErrors.
	/// </summary>
	public class VirtualCaurseFacade : ICourseFacade
	{
		public VirtualCaurseFacade(Guid materialId, string fileName, int questionsCount, int allowedMistakesCount)
		{
			Id = materialId;
			FileName = fileName;
			// There is no file whose modification time could be used, so the earliest possible
			// date is reported.
			LastModified = DateTime.MinValue;
			TicketsInfo = new TicketsInfo();
			// The allowed mistake count is stored as text; for example, 3 becomes "3".
			TicketsInfo.Params["MaxErrors"] = allowedMistakesCount.ToString();
			// The question provider is empty, so none of the ticket's question ids below resolve
			// to a question inside this facade.
			Questions = new EnumerableProvider<CourseQuestion>(Enumerable.Empty<CourseQuestion>());
			// The ticket reuses the material id and is number 1. Its question list has
			// questionsCount new random guids, so 20 gives 20 distinct ids, and a new facade for
			// the same material gets different ids.
			var ticket = new TicketStub
			{
				Id = materialId,
				Number = 1,
				Questions = Enumerable.Range(0, questionsCount).Select(i => Guid.NewGuid()).ToList()
			};
			// The ticket is built from the stub together with the empty question provider.
			Tickets = new EnumerableProvider<CourseTicket>(new[] { new CourseTicket(ticket, Questions) });
			Topics = new EnumerableProvider<CourseTopic>(Enumerable.Empty<CourseTopic>());
			Scorms = new EnumerableProvider<CourseScormReference>(Enumerable.Empty<CourseScormReference>());
			Documents = new EnumerableProvider<CourseDocumentReference>(Enumerable.Empty<CourseDocumentReference>());
			PdfDocuments = new EnumerableProvider<CoursePdfDocumentReference>(Enumerable.Empty<CoursePdfDocumentReference>());
			Trainings = new EnumerableProvider<CourseTrainingReference>(Enumerable.Empty<CourseTrainingReference>());
		}

		public Guid Id { get; private set; }

		/// <summary>
		/// Having no package, the facade reports version 0, and Hash, both directories, CourseInfo
		/// and Assessor below are null.
		/// </summary>
		public int Version { get { return 0; } }

		public string Hash { get { return null; } }

		public PackageDirectory CourseDirectory { get { return null; } }

		public PackageDirectory TicketsDirectory { get { return null; } }

		public CourseInfo CourseInfo { get { return null; } }

		public TicketsInfo TicketsInfo { get; private set; }

		public DateTime LastModified { get; private set; }

		public string FileName { get; private set; }

		public IExamAssessor Assessor { get { return null; } }

		public ICourseMemberProvider<CourseQuestion> Questions { get; private set; }

		public ICourseMemberProvider<CourseTopic> Topics { get; private set; }

		public ICourseMemberProvider<CourseScormReference> Scorms { get; private set; }

		public ICourseMemberProvider<CourseDocumentReference> Documents { get; private set; }

		public ICourseMemberProvider<CourseTicket> Tickets { get; private set; }

		public ICourseMemberProvider<CoursePdfDocumentReference> PdfDocuments { get; private set; }

		public ICourseMemberProvider<CourseTrainingReference> Trainings { get; private set; }

		/// <summary>
		/// No training, internal file or package stream exists, so each of these three methods
		/// returns null.
		/// </summary>
		public IMaterialFacade GetTrainingFacadeByCode(string code)
		{
			return null;
		}

		public PackageFile GetInternalFile(string path)
		{
			return null;
		}

		public Stream OpenStream()
		{
			return null;
		}

		/// <summary>
		/// Nothing is cached or held open, so ClearCache and Dispose have nothing to release.
		/// </summary>
		public void ClearCache()
		{
		}

		public void Dispose()
		{
		}
	}
}
