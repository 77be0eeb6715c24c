using System.Collections.Generic;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The one preparation theme of a catalogue training: the training itself, marked when its
    /// package holds an external (SCORM) material.
    /// </summary>
    public class TrainingThemesProvider : IMaterialThemesProvider<PrepareTrainingMaterialTheme>
    {
        private readonly global::Calvanex.Core.IMaterialRepository<ITrainingFacade> _trainingRepository;

        public TrainingThemesProvider(global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingRepository)
        {
            _trainingRepository = trainingRepository;
        }

        public IEnumerable<PrepareTrainingMaterialTheme> GetFrom(Course course)
        {
            return new[]
            {
                new PrepareTrainingMaterialTheme
                {
                    TrainigModuleId = course.MaterialId,
                    IsTrainingHasScorm = HasScorm(_trainingRepository, course.FileName),
                },
            };
        }

        /// <summary>
        /// A training package that is not installed, or does not load, has no external material.
        /// </summary>
        internal static bool HasScorm(global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingRepository, string name)
        {
            if (string.IsNullOrEmpty(name) || !trainingRepository.Exists(name))
                return false;

            using (var training = trainingRepository.Load(name))
                return training != null && training.GetScorm() != null;
        }
    }
}
