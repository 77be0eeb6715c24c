/*
 * Builds an employee's preparation view of a course, either per topic or per question within one
 * topic. The states provider returns a dictionary of stored PrepareState values keyed by topic or
 * question id. Items with no stored entry fall back to PrepareState.Unkonwn. For topics, the
 * topics provider created from the course supplies the list, and ITopicContentsProvider is asked
 * for each topic's resolved links to count SCORM material. The protected iterators are lazy, so
 * the public methods call ToArray, and every lookup finishes before the result object is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Content.Dto;
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class OrmLitePrepareCourseStateProvider : IPrepareCourseStateProvider
    {
        private readonly ITopicsProviderFactory _topicProviderFactory;
        private readonly IPrepareStatesProvider _topicStatesProvider;
        private readonly ITopicContentsProvider _topicContentsProvider;

        public OrmLitePrepareCourseStateProvider(
            IPrepareStatesProvider topicStatesProvider,
            ITopicsProviderFactory topicProviderFactory,
            ITopicContentsProvider topicContentsProvider)
        {
            // The constructor checks the factory before the states provider, so the exception
            // names the first missing dependency in that order.
            if (topicProviderFactory == null)
            {
                throw new ArgumentNullException(nameof(topicProviderFactory));
            }

            if (topicStatesProvider == null)
            {
                throw new ArgumentNullException(nameof(topicStatesProvider));
            }

            if (topicContentsProvider == null)
            {
                throw new ArgumentNullException(nameof(topicContentsProvider));
            }

            _topicProviderFactory = topicProviderFactory;
            _topicStatesProvider = topicStatesProvider;
            _topicContentsProvider = topicContentsProvider;
        }

        /// <summary>
        /// Each yielded topic costs a GetById lookup and a full GetContents resolution, because the
        /// iterator runs once per enumeration.
        /// </summary>
        protected virtual IEnumerable<IStatefulTopic> GetCourseStates(Course course, Guid employeeId)
        {
            var topicsProvider = _topicProviderFactory.Create(course);
            var topics = topicsProvider.GetAll();

            var topicResults = _topicStatesProvider
                .GetCourseStates(course.FileName, employeeId);

            // Pre-incremented when used, so the first topic gets Number 1, the second 2, and so
            // on.
            var themeNumber = 0;

            foreach (var topic in topics)
            {
                // Passing true drops SCORM and training links that cannot be resolved, so they are
                // left out of ScormsCount instead of throwing or counting as placeholders.
                var contents = _topicContentsProvider.GetContents(course, topicsProvider.GetById(topic.UniqueId), true);

                PrepareState state;

                if (!topicResults.TryGetValue(topic.UniqueId, out state))
                {
                    state = PrepareState.Unkonwn;
                }

                // DocumentsCount adds PDF documents to ordinary documents. ScormsCount adds SCORM
                // links, reference trainings and the interactive module count from the contents.
                yield return new StatefulTopicDto
				{
					Description = topic.Description,
					Name = topic.Name,
					State = state,
					UniqueId = topic.UniqueId,
					QuestionsCount = topic.QuestionsCount,
					DocumentsCount = topic.DocumentsCount + topic.PdfDocumentsCount,
					ScormsCount = contents.Scorms.Length + contents.Trainings.Count(x => x.IsReference) + contents.TrainingInteractiveModulesCount,
					Number = ++themeNumber
				};
            }
        }

        /// <summary>
        /// Questions keep the order of topic.Questions and are numbered from 1 in that order.
        /// </summary>
        protected virtual IEnumerable<IStatefulQuestion> GetTopicStates(Course course, Topic topic, Guid employeeId)
        {
            var topicResults = _topicStatesProvider
                .GetTopicStates(course.FileName, topic.UniqueId, employeeId);

            var count = 0;

            foreach (var q in topic.Questions)
            {
                PrepareState state;

                if (!topicResults.TryGetValue(q.UniqueId, out state))
                {
                    state = PrepareState.Unkonwn;
                }

                yield return new StatefulQuestionDto
				{
					State = state,
					UniqueId = q.UniqueId,
					AnswerType = q.AnswerType,
					AllowMultiple = q.AllowMultiple,
					Answers = q.Answers,
					Number = ++count,
					Text = q.Text,
					Help = q.Help,
					QuestionMainImg = q.QuestionMainImg
				};
            }
        }

        /// <summary>
        /// Only course is checked; any employee id is passed through to the states provider as
        /// given.
        /// </summary>
        public PrepareCourseState GetCourseState(Guid concreteEmployeeId, Course course)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            // ToArray forces the lazy iterator here, so exceptions from content resolution surface
            // from this call.
            var topics = GetCourseStates(course, concreteEmployeeId).ToArray();

            return new PrepareCourseState
            {
                Topics = topics
            };
        }

        public PrepareTopicState GetTopicState(Guid concreteEmployeeId, Course course, Topic topic)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            if (topic == null)
            {
                throw new ArgumentNullException(nameof(topic));
            }

            // Materialised at once, so the states lookup and every question mapping run before
            // returning.
            var questions = GetTopicStates(course, topic, concreteEmployeeId).ToArray();

            return new PrepareTopicState
            {
                Questions = questions
            };
        }
    }
}
