/*
 * Loads every training folder under the training workspace, then the exercise folders those
 * trainings reference, and throws on the first invalid item. Each training.json must carry a
 * Code.Version equal to the requested training code. Each exercise folder is read once even when
 * several trainings use it, and the same ExerciseDto instance is then paired with each of those
 * trainings. The result maps every training, including those without exercises, to its exercises.
 */
using Calvanex.Courses.Generation.Packages.Trainings.Models;
using Calvanex.Courses.Generation.Packages.Trainings.Validators;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Model.Dto;
using ServiceStack.Text;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Calvanex.Courses.Generation.Packages.Trainings.Readers
{
    public class TrainingReader
    {
        public IDictionary<TrainingFromSource, ICollection<ExerciseDto>> ReadTrainingFromSource(ITrainingSourcesInfo trainingInfo)
        {
            var trainings = new List<TrainingFromSource>();

            foreach (var trainingPath in Directory.GetDirectories(trainingInfo.TrainingWorkspacePath))
            {
                var trainingFromSource = GetTrainingFromSource(trainingPath, trainingInfo.TrainingCode);
                var validateResult = new TrainingValidator().Validate(trainingFromSource);

                if (!validateResult.IsValid)
                {
                    throw new Exception(validateResult.ErrorMessage);
                }

                // A blank SCORM path means there is no SCORM package, so Scorm is dropped.
                // Otherwise the path is resolved against the training folder.
                if (string.IsNullOrWhiteSpace(trainingFromSource.Scorm.Path))
                {
                    trainingFromSource.Scorm = null;
                }
                else
                {
                    // Leading slashes are trimmed because Path.Combine returns a rooted second
                    // argument alone, which would lose trainingPath.
                    trainingFromSource.Scorm.Path = Path.Combine(trainingPath, trainingFromSource.Scorm.Path.TrimStart('/'));

                    if (string.IsNullOrWhiteSpace(trainingFromSource.Scorm.Link))
                    {
                        trainingFromSource.Scorm.Link = "/1/start.html";
                    }
                }

                trainings.Add(trainingFromSource);
            }

            // Maps each exercise path to the trainings that reference it. If trainings A and B
            // both list E1, the key workspace/E1 gets [A, B].
            var exercisesNamesFromTrains = trainings
                .Where(t => t.HasExercises())
                .SelectMany(t => GetExerciseNamesFrom(t).Select(e => new { TrainingName = t, ExercisePath = trainingInfo.ExercisesWorkspacePath + "/" + e }))
                .GroupBy(e => e.ExercisePath)
                .ToDictionary(e => e.Key, e => e.Select(b => b.TrainingName).ToList());

            // Holds one (training, exercise) pair per referencing training. ConcurrentBag
            // guarantees no enumeration order, so a training's exercise order is not tied to its
            // theme order.
            var exercises = new ConcurrentBag<KeyValuePair<TrainingFromSource, ExerciseDto>>();
            foreach (var exerercisePath in exercisesNamesFromTrains.Keys)
            {
                var exercise = GetExerciseFromSource(exerercisePath, exercisesNamesFromTrains);
                var validateResult = new ExerciseValidator().Validate(exercise);

                if (!validateResult.IsValid)
                {
                    var trainingNames = string.Join(", ", exercisesNamesFromTrains[exerercisePath].Select(t => t.Name));
                    throw new Exception($"Тренинг [{trainingNames}] не может быть собран, поскольку {validateResult.ErrorMessage}.");
                }

                foreach (var train in exercisesNamesFromTrains[exerercisePath])
                {
                    exercises.Add(new KeyValuePair<TrainingFromSource, ExerciseDto>(train, exercise));
                }
            }

            // Grouping by training yields only trainings that have exercises. The loop below adds
            // an empty collection for each remaining training so that every training is a key.
            var exercisesToTrainings = exercises
                .GroupBy(e => e.Key)
                .ToDictionary(e => e.Key, e => (ICollection<ExerciseDto>)e.Select(t => t.Value).ToList());

            foreach (var training in trainings.Where(e => !e.HasExercises()))
            {
                exercisesToTrainings.Add(training, new Collection<ExerciseDto>());
            }

            return exercisesToTrainings;
        }

        /// <summary>
        /// A missing training.json surfaces as the FileStream exception. A null deserialization
        /// result or a Code.Version mismatch throws with the folder path.
        /// </summary>
        private static TrainingFromSource GetTrainingFromSource(string trainingPath, string trainingCode)
        {
            var trainingFilePath = Path.Combine(trainingPath, "training.json");

            TrainingFromSource trainingFromSource = null;

            using (var fileStream = new FileStream(trainingFilePath, FileMode.Open,
                FileAccess.Read, FileShare.Read))
            {
                trainingFromSource = JsonSerializer.DeserializeFromStream<TrainingFromSource>(fileStream);
            }

            if (trainingFromSource == null)
            {
                throw new Exception($"Тренинг [{trainingPath}] не существует.");
            }

            if ($"{trainingFromSource.Code}.{trainingFromSource.Version}" != trainingCode)
            {
                throw new Exception($"Код тренинга [{trainingPath}] указанный в курсе не совпадает с кодом и номером версии указанными в файле json этого тренинга [{trainingFilePath}]");
            }

            return trainingFromSource;
        }

        /// <summary>
        /// Sets FolderName to the folder's last path segment, which ExerciseValidator compares with
        /// Code, so validation must come after this call. exerciseNames is used only to name the
        /// affected trainings in error messages. A missing directory is rethrown with those names,
        /// while a missing exercise.json in an existing folder propagates unchanged.
        /// </summary>
        private static ExerciseDto GetExerciseFromSource(string exercisePath,
            Dictionary<string, List<TrainingFromSource>> exerciseNames)
        {
            var exerciseFilePath = Path.Combine(exercisePath, "exercise.json");
            ExerciseDto exerercise;

            try
            {
                using (var fileStream = new FileStream(exerciseFilePath, FileMode.Open,
                                        FileAccess.Read, FileShare.Read))
                {
                    exerercise = JsonSerializer.DeserializeFromStream<ExerciseDto>(fileStream);
                }

                if (exerercise == null)
                {
                    var trainingNames = string.Join(", ", exerciseNames[exercisePath].Select(t => t.Name));
                    throw new Exception($"Тренинг [{trainingNames}] не может быть собран, поскольку задание [{exercisePath}] не существует.");
                }

                exerercise.FolderName = Path.GetFileName(exercisePath);
            }
            catch (DirectoryNotFoundException)
            {
                var trainingNames = string.Join(", ", exerciseNames[exercisePath].Select(t => t.Name));
                throw new DirectoryNotFoundException($"Тренинг [{trainingNames}] не может быть собран, поскольку задание [{exercisePath}] отсутствует.");
            }

            return exerercise;
        }

        /// <summary>
        /// Distinct keeps a training from being listed twice for one exercise that appears in
        /// several of its themes.
        /// </summary>
        private static ICollection<string> GetExerciseNamesFrom(TrainingFromSource training)
        {
            return training.Themes
                .SelectMany(t => t.ExerciseNames)
                .Distinct()
                .ToList();
        }
    }
}
