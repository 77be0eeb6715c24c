using System;
using Calvanex.Courses.Package;

namespace Calvanex.Courses
{
	/// <summary>
	/// A loaded training package (.etp): its info, its directory and its SCORM part.
	/// </summary>
	public interface ITrainingFacade : IMaterialFacade, IDisposable
	{
		TrainingInfo TrainingInfo { get; }

		PackageDirectory TrainingDirectory { get; }

		string FileName { get; }

		CourseScormReference GetScorm();
	}
}
