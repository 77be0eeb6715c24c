/*
 * Serves prepare-on-course questions topic by topic, rebuilding the attempt's position from the
 * database on each GetNextQuestion call. Topics that have questions are shuffled with a seed from
 * the attempt id. Topics with a saved PrepareTopicResultSchema are skipped, and the answers
 * recorded for the current topic decide the next question or close the topic. Topics and questions
 * are turned into cached schema rows through the two cached factories before being handed out.
 * NavigateToNextNotAnswered runs the base navigation inside a unit of work.
 */
using NHibernate.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Common.Prepare;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class NHibernatePrepareOnCourseAttemptTasksNavigator :
		NHibernateAttemptTasksNavigatorBase<PrepareOnCourseAttemptSchema, PrepareOnCourseAttemptGetQuestionDto>
	{
		/// <summary>
		/// Upper bound on questions asked from one topic, applied after the topic percentage.
		/// </summary>
		public const int MaxQuestionsFromTopic = 10;
		private readonly CachedTopicFactory _cachedTopicFactory;
		private readonly CachedQuestionFactory _cachedQuestionFactory;
		private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;


		public NHibernatePrepareOnCourseAttemptTasksNavigator(
			IRepositoryFactory repoFactory,
			IUnitOfWorkFactory uowFactory,
			IShuffler shuffler,
			Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, 
			INativeDbConnection nativeDbConnection)
			: base(repoFactory, uowFactory, shuffler)
		{
			_facadeRepository = facadeRepository;

			// Both factories share the native connection, and the question factory reuses this
			// topic factory instance.
			_cachedTopicFactory = new CachedTopicFactory(repoFactory,
					new OptimisticLockDisconnectedCachedTopicSchemaRepository(nativeDbConnection));
			_cachedQuestionFactory = new CachedQuestionFactory(repoFactory, _cachedTopicFactory,
					new OptimisticLockDisconnectedCachedImageSchemaRepository(nativeDbConnection),
					new OptimisticLockDisconnectedCachedQuestionSchemaRepository(nativeDbConnection),
					new OptimisticLockDisconnectedCachedAnswerSchemaRepository(nativeDbConnection));
		}


		protected override Expression<Func<PrepareOnCourseAttemptSchema, PrepareOnCourseAttemptGetQuestionDto>>
			CreateMappingExpression()
		{
			// Adds the topic percentages and the course file name to the common fields;
			// GetNextQuestion loads the course facade by FileName.
			return a => new PrepareOnCourseAttemptGetQuestionDto
			{
				AttemptId = a.Id,
				IsFinished = a.IsFinished,
				CourseId = a.TestMapped.Id,
				AllowNavigateQuestions = a.Settings.AllowNavigateQuestions,
				RandomAnswersOrder = a.Settings.ShuffleAnswers,
				ExamTimeMode = a.Settings.TimeMode,
				ExamTotalSeconds = a.Settings.TimeLimit,
				StartTime = a.StartTime,
				QuestionsCount = a.TasksCount,
				QuestionsFromTopicPercent = a.QuestionsFromTopicPercent,
				AllowedMistakesPercent = a.AllowedMistakesPercent,
				FileName = a.TestMapped.FileName
			};
		}


		private PrepareTopicResultSchema CreatePrepareTopicResultSchema(int errorsCount, int maxErrors,
			Guid attemptId, CachedTopicSchema currentCachedTopic)
		{
			var attemptRepo = RepositoryFactory.CreateFor<PrepareOnCourseAttemptSchema, Guid>();
			// The topic passes only when errors stay strictly below the limit: with maxErrors 2,
			// one error passes and two fail.
			return new PrepareTopicResultSchema
			{
				TopicState = errorsCount < maxErrors ? PrepareState.Passed : PrepareState.Failed,
				AttemptMapped = attemptRepo.LoadById(attemptId),
				TopicMapped = currentCachedTopic
			};
		}


		private NumberedQuestionDto CreateNumberedQuestionDto(CourseTopic topic, int seed,
			int nextQuestionIndex, int answersCount, CachedCourseSchema cachedCourse,
			CachedTopicSchema currentCachedTopic)
		{
			// The same seed yields the same question order on every call, so the answer count
			// serves as the index of the next question. A null result ends with no question.
			var question = topic.Questions.Randomize(seed)
				.GetAtIndex(nextQuestionIndex);
			if (question == null)
			{
				return null;
			}
			var newQuestion = _cachedQuestionFactory.GetOrCreateCachedQuestion(cachedCourse, currentCachedTopic, question);

			// Number is the 1-based position of this question within the current topic.
			return new NumberedQuestionDto
					{
						Number = answersCount + 1,
						QuestionsCount = answersCount,
						Question = newQuestion
				};
		}


		protected override NumberedQuestionDto GetNextQuestion(PrepareOnCourseAttemptGetQuestionDto attempt)
		{
			var prepareTopicResultRepo =
				RepositoryFactory.CreateFor<PrepareTopicResultSchema, int>();
			var attemptQuestionTaskSchemaRepository = RepositoryFactory
				.CreateFor<AttemptQuestionTaskSchema, int>();
			
			var attemptId = attempt.AttemptId;

			var topicsCount = prepareTopicResultRepo
				.Count(t => t.AttemptMapped.Id == attemptId);

			ICourseFacade courseFacade = _facadeRepository.Load(attempt.FileName);

			// Seeding from the attempt id makes the topic order repeat across calls for the same
			// attempt.
			var random = new Random(attemptId.GetHashCode());

			// OrderBy calls random.Next once per topic as its key. Skipping topicsCount passes
			// over topics whose result is already saved, so the current topic comes first.
			IEnumerator<CourseTopic> topicEnumerator = courseFacade.Topics
				.Where(x => x.Questions.Count > 0)
				.OrderBy(q => random.Next())
				.Skip(topicsCount).GetEnumerator();
			if (!topicEnumerator.MoveNext())
				return null;
			CourseTopic topic = topicEnumerator.Current;
			if (topic == null)
			{
				return null;
			}
			// Example: 40 questions at 0.5 gives 20, capped to 10. AllowedMistakesPercent 0.25
			// then allows (int)2.5 = 2 errors. Both percentages are clamped to at most 1, and at
			// least one error is always allowed.
			int questionsCountForTopic =
				(int) Math.Min(topic.Questions.Count * Math.Min(attempt.QuestionsFromTopicPercent, 1), MaxQuestionsFromTopic);
			int maxErrors =
				Math.Max((int) (questionsCountForTopic * Math.Min(attempt.AllowedMistakesPercent, 1)), 1);
			var topicId = topic.Id;

			// Counts only this attempt's answers to questions of the current topic, matching the
			// cached topic's UniqueId to the course topic id.
			var results = attemptQuestionTaskSchemaRepository
				.Where(
					t => t.QuestionMapped.TopicMapped.UniqueId == topicId
						 && t.AttemptMapped.Id == attemptId)
				.Select(t => t.IsCorrect)
				.ToList();

			int errorsMade = results.Count(t => t == false);
			int answersCount = results.Count;

			var cachedCourse = RepositoryFactory.CreateFor<CachedCourseSchema, int>().LoadById(
				attempt.CourseId);
			var currentCachedTopic = _cachedTopicFactory.GetOrCreateCachedTopic(topic, cachedCourse);
			
			int nextQuestionIndex = answersCount;

			// The topic closes as soon as errors reach maxErrors or its question quota is
			// answered, whichever comes first.
			if (errorsMade >= maxErrors || answersCount >= questionsCountForTopic)
			{
				// Добавление результата предыдущего топика
				prepareTopicResultRepo.Save(CreatePrepareTopicResultSchema(errorsMade, maxErrors, attempt.AttemptId, currentCachedTopic));

				// Переход на следующий топик
				if (topicEnumerator.MoveNext())
				{
					topic = topicEnumerator.Current;
				}
				else
				{
					return null;
				}

				if (topic == null)
				{
					return null;
				}
				currentCachedTopic = _cachedTopicFactory.GetOrCreateCachedTopic(topic, cachedCourse);

				// Увеличиваем счетчик топиков
				// Так как шаффлинг происходит на основании seed он будет одинаков
				// при нескольких проходах
				nextQuestionIndex = 0;
				answersCount = 0;
				// Keeps the seed equal to what the next call will compute, since the result just
				// saved makes the count query return one more.
				topicsCount += 1;
			}

			return CreateNumberedQuestionDto(
				topic,
				attemptId.GetHashCode() + topicsCount,
				nextQuestionIndex,
				answersCount,
				cachedCourse,
				currentCachedTopic);
		}

		/// <summary>
		/// Runs the base overload inside a unit of work and returns its result only after Commit.
		/// </summary>
		public override TaskNavigationResult NavigateToNextNotAnswered(Guid attemptId)
		{
			var attemptQuestionTaskSchemaRepository = RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>();
			using (var uow = UnitOfWorkFactory.Create())
			{
				var result = NavigateToNextNotAnswered(attemptQuestionTaskSchemaRepository, attemptId);
				uow.Commit();
				return result;
			}
		}
	}
}
