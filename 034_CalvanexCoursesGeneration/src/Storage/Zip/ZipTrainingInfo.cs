/*
 * Holds the course and training codes for a training unpacked into a temporary folder, and derives
 * two workspace paths as fixed subfolders of that folder; nothing here checks that they exist.
 */
using System.IO;

namespace Calvanex.Courses.Generation.Storage.Zip
{
	public class ZipTrainingInfo : ITrainingSourcesInfo
	{
		public ZipTrainingInfo(string courseCode, string trainingCode, string tempFolderPath)
		{
			CourseCode = courseCode;
			TrainingCode = trainingCode;
			DirectoryPath = tempFolderPath;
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
