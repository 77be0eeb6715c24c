/*
 * Picks the next question of a training exam attempt; Initialize must set the attempt and
 * percentages before Next is called. Topics are ordered by Randomize keyed on the attempt id, and
 * the current topic is the count of TopicResults already saved for the attempt. A topic ends when
 * its errors reach the threshold or its question quota is used up, which saves a TopicResult and
 * moves to the next topic.
 */
using System;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Services
{
    public class DefaultTrainingExamNavigator : ITrainingExamNavigator
    {
		public const int MaxQuestionsFromTopic = 10;

        private int _attemptId;
        private double _questionsByTopicPercentage;
        private double _errorTreshold;
        private IRepository<TopicResult, int> _topicResultRepository;
        private IRepository<Attempt, int> _attemptRepository;
        private Calvanex.Core.IMaterialRepository<ICourseFacade> _loader;

        public DefaultTrainingExamNavigator(Calvanex.Core.IMaterialRepository<ICourseFacade> courseRepository)
        {
            _loader = courseRepository;
            _topicResultRepository = Repository.Of<TopicResult>();
            _attemptRepository = Repository.Of<Attempt>();
        }

        public void Initialize(int attemptId, double questionsByTopicPercentage, double errorTreshold)
        {
            _attemptId = attemptId;
            _questionsByTopicPercentage = questionsByTopicPercentage;
            _errorTreshold = errorTreshold;
        }

        public virtual CourseQuestion Next()
        {
            var attempt = _attemptRepository.GetById(_attemptId);
            var topicIndex = _topicResultRepository.Count(r => r.Attempt.Id == _attemptId);

            var course = _loader.Load(attempt.Material.Path);
            var topics = course.Topics.Randomize(_attemptId);
			
            var topic = topics.GetAtIndex(topicIndex);
            if (topic == null)
            {
                Console.WriteLine("topic is null");
                return null;
            }

			// Example: 30 questions at 50 percent gives 15, capped to 10; a 30 percent error rate
			// then gives a threshold of 3, never below 1. One question at 50 percent gives a quota
			// of 0, which closes the topic at once as successful.
			var maxQuestionCount = Math.Min((int)(topic.Questions.Count*_questionsByTopicPercentage/100),
				MaxQuestionsFromTopic);
            var threshold = Math.Max((int) (maxQuestionCount * _errorTreshold / 100.0), 1);

            var topicId = topic.Id;
			var results = from r in Repository.Of<TestResult>() where r.TopicId == topicId && r.Attempt.Id == _attemptId select r;
			
            var errors = results.Count(r => !r.Correct);
		    var asked = results.Count();

		    // On closing, the first question of the next topic is returned, or null once no topic
		    // is left.
		    if (errors >= threshold || asked >= maxQuestionCount)
            {
                _topicResultRepository.Save(new TopicResult
                {
                    Attempt = _attemptRepository.LoadById(_attemptId),
                    TopicId = topicId,
                    IsSuccessful = errors < threshold
                });

                var nextTopic = topics.GetAtIndex(++topicIndex);
                return nextTopic?.Questions.Randomize(_attemptId + topicIndex).GetAtIndex(0);
            }
            else
            {
                // The number already asked indexes the ordered questions, so each call returns the
                // next unasked one.
                return topic.Questions.Randomize(_attemptId + topicIndex).GetAtIndex(asked);
            }
        }
    }
}
