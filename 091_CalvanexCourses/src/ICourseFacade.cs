using System;
using MySql.Data.MySqlClient;

namespace Calvanex.Courses {
	using Caching;
	using Package;
	using Exam;

	public interface ICourseFacade : IMaterialFacade, IHashedUnique, IReference, IDisposable {
		PackageDirectory CourseDirectory {
			get;
		}

		PackageDirectory TicketsDirectory {
			get;
		}

		CourseInfo CourseInfo {
			get;
		}

		TicketsInfo TicketsInfo {
			get;
		}

		DateTime LastModified {
			get;
		}

		string FileName {
			get;
		}

		IExamAssessor Assessor {
			get;
		}

		ICourseMemberProvider<CourseQuestion> Questions {
			get;
		}

		ICourseMemberProvider<CourseTopic> Topics {
			get;
		}

		ICourseMemberProvider<CourseScormReference> Scorms {
			get;
		}

		ICourseMemberProvider<CourseDocumentReference> Documents {
			get;
		}

		ICourseMemberProvider<CourseTicket> Tickets {
			get;
		}

		ICourseMemberProvider<CoursePdfDocumentReference> PdfDocuments {
			get;
		}

		ICourseMemberProvider<CourseTrainingReference> Trainings {
			get;
		}

		/// <summary>
		/// The files of a training that the course package holds, by the training's code; null when
		/// the package holds none under that code.
		/// </summary>
		IMaterialFacade GetTrainingFacadeByCode(string code);

		/// <summary>
		/// Drops the course and the members read from it from the courses cache (after its package was
		/// written anew).
		/// </summary>
		void ClearCache();
	}
}
