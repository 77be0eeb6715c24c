/*
 * Locates a training stored inside a course folder, under the course's itrainings subfolder, and
 * derives two workspace subfolder paths from it; nothing on disk is read or checked.
 */
using System.IO;

namespace Calvanex.Courses.Generation.Storage.FileSystem
{
	public class TrainingInfoFromCourse : ITrainingSourcesInfo
	{
		public TrainingInfoFromCourse(string courseCode, string trainingCode, StorageInfo storageInfo)
		{
			CourseCode = courseCode;
			TrainingCode = trainingCode;
			DirectoryPath = storageInfo.GetIncludeTrainingDirectoryPath(courseCode, trainingCode);
			ExercisesWorkspacePath = Path.Combine(DirectoryPath, "Задания");
			TrainingWorkspacePath = Path.Combine(DirectoryPath, "Тренинги");
		}

		public string CourseCode { get; private set; }
		public string TrainingCode { get; private set; }
		public string DirectoryPath { get; private set; }
		public string ExercisesWorkspacePath { get; private set; }
		public string TrainingWorkspacePath { get; private set; }
	}
}
