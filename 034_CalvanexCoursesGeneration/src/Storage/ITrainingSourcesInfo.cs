/*
 * Names a training by its course code and training code, and gives its directory and two workspace
 * paths.
 */
namespace Calvanex.Courses.Generation.Storage
{
    public interface ITrainingSourcesInfo
    {
        string CourseCode { get; }
        string TrainingCode { get; }
        string DirectoryPath { get; }
        string ExercisesWorkspacePath { get; }
        string TrainingWorkspacePath { get; }
    }
}
