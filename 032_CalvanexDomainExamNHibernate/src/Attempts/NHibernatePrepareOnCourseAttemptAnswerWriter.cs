/*
 * Extends the base answer writer so that an answer to a course question with no matching task adds
 * a new task at the end of the attempt. For on-course attempts the question is read from the
 * course material loaded by the test's file name. It is then matched to cached topic and question
 * records, which are created when absent. Other attempt types keep the base behaviour.
 */
using Calvanex.Courses;
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class NHibernatePrepareOnCourseAttemptAnswerWriter : NHibernateAttemptAnswerWriter
	{
		private readonly CachedQuestionFactory _cachedQuestionFactory;
		private readonly CachedTopicFactory _cachedTopicFactory;
		private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

		public NHibernatePrepareOnCourseAttemptAnswerWriter(IRepositoryFactory repoFactory, Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, INativeDbConnection nativeDbConnection) : base(repoFactory)
		{
			_facadeRepository = facadeRepository;

			// The topic factory is built first because the question factory takes it to resolve
			// each question's topic. Every cached repository shares the one native connection.
			_cachedTopicFactory = new CachedTopicFactory(repoFactory, new OptimisticLockDisconnectedCachedTopicSchemaRepository(nativeDbConnection));
			_cachedQuestionFactory = new CachedQuestionFactory(repoFactory, _cachedTopicFactory, new OptimisticLockDisconnectedCachedImageSchemaRepository(nativeDbConnection), new OptimisticLockDisconnectedCachedQuestionSchemaRepository(nativeDbConnection), new OptimisticLockDisconnectedCachedAnswerSchemaRepository(nativeDbConnection));
		}

		protected override AttemptQuestionTaskSchema GetTaskIfNotExist(Guid attemptId, Guid questionId, AttemptSchema attemptData)
		{
			// Only OnCourseAttempt takes the course path, and in that case the cast below expects
			// TestMapped to be a CachedCourse.
			if(attemptData.AttemptType != AttemptType.OnCourseAttempt)
				return base.GetTaskIfNotExist(attemptId, questionId, attemptData);

			var courseQuestion = _facadeRepository.Load(((CachedCourse)attemptData.TestMapped).FileName).Questions.GetById(questionId);
			var topic = _cachedTopicFactory.GetOrCreateCachedTopic(courseQuestion.Topic, attemptData.TestMapped);
			// The cached question is looked up or created against the same test and the cached
			// topic found just above, so the task points at a persisted record.
			var question = _cachedQuestionFactory.GetOrCreateCachedQuestion(attemptData.TestMapped, topic, courseQuestion);

			var tasksRepo = RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>();
			//last by order + 1
			int count = tasksRepo.Count(t => t.AttemptMapped.Id == attemptId);

			var newTask = new AttemptQuestionTaskSchema
			{
				Order = count + 1,
				QuestionMapped = question,
				AttemptMapped = attemptData
			};

			// The task is added to the attempt's collection as well as saved, so the loaded
			// attempt lists it too.
			attemptData.TasksMapped.Add(newTask);
			tasksRepo.Save(newTask);

			return newTask;
		}
	}
}
