using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The preparation themes of a catalogue course: one per topic of its installed package, its
    /// instruction modules the topic's documents, PDFs and external materials, its training modules
    /// the topic's trainings (with the external material the training package holds). Links that
    /// need no confirmation are no modules; a topic without modules needs no passing. A course
    /// whose package is not installed has no themes.
    /// </summary>
    public class CourseThemesProvider : IMaterialThemesProvider<PrepareCourseMaterialTheme>
    {
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _courseRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<ITrainingFacade> _trainingRepository;
        private readonly ITopicsProviderFactory _topicsProviderFactory;
        private readonly ITopicContentsProvider _topicContentsProvider;

        public CourseThemesProvider(global::Calvanex.Core.IMaterialRepository<ICourseFacade> courseRepository, global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingRepository,
            ITopicsProviderFactory topicsProviderFactory, ITopicContentsProvider topicContentsProvider)
        {
            _courseRepository = courseRepository;
            _trainingRepository = trainingRepository;
            _topicsProviderFactory = topicsProviderFactory;
            _topicContentsProvider = topicContentsProvider;
        }

        public IEnumerable<PrepareCourseMaterialTheme> GetFrom(Course course)
        {
            if (!_courseRepository.Exists(course.FileName))
                return new PrepareCourseMaterialTheme[0];

            return _topicsProviderFactory.Create(course).GetAll().Select(topic =>
            {
                var contents = _topicContentsProvider.GetContents(course, topic, false);
                var instructionModules = new[] { contents.Documents, contents.PdfDocuments, contents.Scorms }
                    .Where(links => links != null).SelectMany(links => links)
                    .Where(link => !link.NotRequireConfirm)
                    .Select(link => new PrepareThemeInstructionModule { InstructionModuleId = link.Id, Link = link.IndependantLink })
                    .ToList();
                var trainingModules = (topic.Trainings ?? Enumerable.Empty<TopicTraining>())
                    .Where(training => !training.NotRequireConfirm)
                    .Select(training => new PrepareTrainingMaterialTheme
                    {
                        TrainigModuleId = training.UniqueId,
                        IsTrainingHasScorm = TrainingThemesProvider.HasScorm(_trainingRepository, training.Code),
                        Link = training.Link,
                    })
                    .ToList();
                return new PrepareCourseMaterialTheme
                {
                    ThemeId = topic.UniqueId,
                    InstructionModules = instructionModules,
                    TrainingModules = trainingModules,
                    IsNotRequireToPasse = instructionModules.Count == 0 && trainingModules.Count == 0,
                };
            }).ToList();
        }
    }
}
