/*
 * An opened normative package with its directory, info, questions and a tree of document items.
 */
using System;

namespace Calvanex.Courses {
	using Package;

	public interface INormativeFacade : IHashedUnique, IDisposable {
		PackageDirectory NormativeDirectory {
			get;
		}

		CourseInfo NormativeInfo {
			get;
		}

		string FileName {
			get;
		}

		ICourseMemberProvider<NormativeQuestion> Questions {
			get;
		}

		TreeMemberProvider<NormativeDocumentItem> Items {
			get;
		}
	}
}
