/*
 * Gives the base navigator a LINQ projection from a prepare-exam attempt schema to the DTO it
 * reads when serving questions. The DTO holds identity, finished flag, course, navigation and
 * answer-shuffle settings, time mode and limit, start time, task count and ticket number. Being an
 * expression tree, it can be translated by a query provider instead of running in memory.
 */
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using System;
using System.Linq.Expressions;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public class NHibernateAttemptTasksNavigator :NHibernateAttemptTasksNavigatorBase<PrepareExamAttemptSchema, AttemptGetQuestionDto>
	{
		public NHibernateAttemptTasksNavigator(IRepositoryFactory repoFactory,
			IUnitOfWorkFactory uowFactory, IShuffler shuffler)
			: base(repoFactory, uowFactory, shuffler)
		{
		}


		protected override Expression<Func<PrepareExamAttemptSchema, AttemptGetQuestionDto>> CreateMappingExpression()
		{
			return a => new AttemptGetQuestionDto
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
				TicketNumber = a.TicketMapped.Number
			};
		}
	}
}
