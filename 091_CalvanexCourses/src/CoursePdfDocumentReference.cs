using System;

namespace Calvanex.Courses
{
	/// <summary>
	/// A PDF document attached to a course topic: its name and file (stored under /pdf/data).
	/// </summary>
	public class CoursePdfDocumentReference : UniqueObject
	{
		public CoursePdfDocumentReference(Guid id, int version, string name, string fileName) : base(id, version)
		{
			Name = name;
			FileName = fileName;
		}

		public CoursePdfDocumentReference(string name, string fileName) : this(Guid.NewGuid(), 0, name, fileName)
		{
		}

		public string Name { get; protected set; }

		public string FileName { get; protected set; }
	}
}
