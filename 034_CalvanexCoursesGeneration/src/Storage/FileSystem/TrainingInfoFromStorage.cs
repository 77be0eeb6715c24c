/*
 * Locates a training in the shared trainings storage by training code alone; the course code is
 * kept but plays no part in the path, and nothing on disk is checked.
 */
using System.IO;

namespace Calvanex.Courses.Generation.Storage.FileSystem
{
	public class TrainingInfoFromStorage : ITrainingSourcesInfo
	{
		public TrainingInfoFromStorage(string courseCode, string trainingCode, StorageInfo storageInfo)
		{
			TrainingCode = trainingCode;
			CourseCode = courseCode;
			DirectoryPath = storageInfo.GetTrainingDirectoryPath(trainingCode);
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
