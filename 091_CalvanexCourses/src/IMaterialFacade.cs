using System;
using Calvanex.Courses.Package;

namespace Calvanex.Courses
{
	/// <summary>
	/// A loaded material package whose files are served by path (the SCORM/training file handler).
	/// </summary>
	public interface IMaterialFacade
	{
		DateTime LastModified { get; }

		PackageFile GetInternalFile(string path);
	}
}
