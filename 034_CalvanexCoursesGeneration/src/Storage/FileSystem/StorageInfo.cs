/*
 * Holds the storage roots for courses, SCORM packages and trainings plus a versioning flag, and
 * maps codes to directories under those roots. The course, SCORM and training info objects call
 * back into it to build their paths. The listing methods are lazy iterators, so the file system is
 * read only when their results are enumerated.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Courses.Generation.Generators.Catalogue;
using ProtoBuf;

namespace Calvanex.Courses.Generation.Storage.FileSystem
{
	[ProtoContract]
	public class StorageInfo
	{
		private StorageInfo()
		{
		}

		public StorageInfo(string coursesStorage, string scormsStorage, string trainingsStorage, bool versioning) : this()
		{
			Versioning = versioning;
			CoursesStorage = coursesStorage;
			ScormsStorage = scormsStorage;
			TrainingsStorage = trainingsStorage;
		}

		[ProtoMember(1)]
		public string CoursesStorage { get; private set; }

		[ProtoMember(2)]
		public string ScormsStorage { get; private set; }

		[ProtoMember(3)]
		public bool Versioning { get; private set; }

		[ProtoMember(4)]
		public string TrainingsStorage { get; private set; }

		public virtual IEnumerable<StorageCourseInfo> GetAllRevisions(string code)
		{
			// Without versioning a code has exactly one revision, even if its folder does not
			// exist.
			if (!Versioning)
			{
				yield return GetStorageCourseInfo(code);
				yield break;
			}
			string pattern = code;
			string justCode;
			string justSuffix;
			int justVersion;
			// When the code parses, the pattern is two of its parsed parts followed by "*",
			// matching every directory whose name starts with them; otherwise the plain code is
			// the pattern and matches only that directory.
			if (CourseUtils.ParseCourseInfo(code, Versioning, out justSuffix, out justCode, out justVersion))
			{
				pattern = justCode + justSuffix + "*";
			}
			var source = new DirectoryInfo(CoursesStorage);
			var directories = source.GetDirectories(pattern, SearchOption.TopDirectoryOnly);
			foreach (var directory in directories)
			{
				yield return GetStorageCourseInfo(directory.Name);
			}
		}

		public virtual IEnumerable<StorageCourseInfo> GetAll()
		{
			var source = new DirectoryInfo(CoursesStorage);
			var directories = source.GetDirectories("*", SearchOption.TopDirectoryOnly);
			foreach (var directory in directories)
			{
				// Only folders holding a file named after the folder with a .xml extension count
				// as courses.
				if (File.Exists(Path.Combine(directory.FullName, directory.Name + ".xml")))
				{
					yield return GetStorageCourseInfo(directory.Name);
				}
			}
		}

		public virtual StorageCourseInfo GetStorageCourseInfo(string code)
		{
			return new StorageCourseInfo(code, this);
		}

		public virtual StorageScormInfo GetStorageScormInfo(string code)
		{
			// No course code is passed, so IncludeIntoCourse of the result depends only on an
			// underscore in the SCORM code.
			return new StorageScormInfo(null, code, this);
		}

		public virtual string GetCourseDirectoryPath(string code)
		{
			return Path.Combine(CoursesStorage, code);
		}

		public virtual string GetScormDirectoryPath(string code)
		{
			return Path.Combine(ScormsStorage, code);
		}

		public virtual string GetTrainingDirectoryPath(string code)
		{
			return Path.Combine(TrainingsStorage, code);
		}

		public virtual string GetIncludeTrainingDirectoryPath(string courseCode, string trainingCode)
		{
			return Path.Combine(CoursesStorage, courseCode, "itrainings", trainingCode);
		}
	}
}
