using System;

namespace Calvanex.Courses
{
	/// <summary>
	/// A training included in a course topic, by its code.
	/// </summary>
	public class CourseTrainingReference : UniqueObject
	{
		public CourseTrainingReference(Guid id, int version, string code) : base(id, version)
		{
			Code = code;
		}

		public CourseTrainingReference(string code) : this(Guid.NewGuid(), 0, code)
		{
		}

		public string Code { get; protected set; }
	}
}
