/*
 * Builds a TaskNavigationResult for an exam attempt, showing either its lowest-ordered unanswered
 * task or a task picked by id. Each public entry creates a task repository, opens a unit of work
 * and passes the repository to the protected overload. That overload loads the attempt through the
 * subclass's mapping expression, works out navigation state and timing, then attaches the question
 * wrapper and the given answers. Subclasses supply CreateMappingExpression and may override any of
 * the virtual steps.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	public abstract class NHibernateAttemptTasksNavigatorBase<TEntity, TDto> : IAttemptTasksNavigator
		where TEntity : AttemptSchema
		where TDto : AttemptGetQuestionDto
	{
		protected IRepositoryFactory RepositoryFactory { get; private set; }

		protected IShuffler Shuffler { get; private set; }

		protected IUnitOfWorkFactory UnitOfWorkFactory { get; private set; }

		/// <summary>
		/// All three dependencies are required, and a null one throws before any of them is stored.
		/// </summary>
		protected NHibernateAttemptTasksNavigatorBase(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory, IShuffler shuffler)
		{
			if (repoFactory == null) throw new ArgumentNullException("repoFactory");
			if (uowFactory == null) throw new ArgumentNullException("uowFactory");
			if (shuffler == null) throw new ArgumentNullException("shuffler");

			RepositoryFactory = repoFactory;
			UnitOfWorkFactory = uowFactory;
			Shuffler = shuffler;
		}

		/// <summary>
		/// Picks the unanswered task with the smallest Order for the attempt and projects its
		/// question, its order and the attempt's TasksCount. It returns null when every task is
		/// answered or none exist, and SetResultQuestion turns that null into the NoQuestions flag.
		/// </summary>
		protected virtual NumberedQuestionDto GetNextQuestion(TDto attempt)
		{
			Guid attemptId = attempt.AttemptId;
			return RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>()
				.Where(t => t.AttemptMapped.Id == attemptId && !t.IsAnswered)
				.OrderBy(t => t.Order)
				.Select(t => new NumberedQuestionDto
				{
					Question = t.QuestionMapped,
					Number = t.Order,
					QuestionsCount = t.AttemptMapped.TasksCount
				})
				.FirstOrDefault();
		}

		/// <summary>
		/// Both attempt loaders apply this projection, turning the attempt entity into TDto.
		/// </summary>
		protected abstract Expression<Func<TEntity, TDto>> CreateMappingExpression();

		/// <summary>
		/// Throws AttemptNotFoundException instead of returning null, so callers can use the DTO
		/// without a null check.
		/// </summary>
		protected virtual TDto GetAttemptData(Guid attemptId)
		{
			var expression = CreateMappingExpression();

			TDto data = RepositoryFactory.CreateFor<TEntity, Guid>()
				.Where(a => a.Id == attemptId)
				.Select(expression)
				.FirstOrDefault();
			if (data == null) throw new AttemptNotFoundException(attemptId);

			return data;
		}

		/// <summary>
		/// Finds the attempt that owns a task by joining attempts to tasks on attempt id and
		/// keeping the row whose task id matches, then applies the same mapping. An unknown task id
		/// throws AttemptTaskNotFoundException.
		/// </summary>
		protected virtual TDto GetAttemptDataByTaskId(IRepository<AttemptQuestionTaskSchema, int> tasksRepo, int attemptTaskId)
		{
			var expression = CreateMappingExpression();

			TDto data = RepositoryFactory.CreateFor<TEntity, Guid>()
				.Join(
					tasksRepo,
					a => a.Id,
					t => t.AttemptMapped.Id,
					(a, t) => new { Attempt = a, TaskId = t.Id }
				)
				.Where(o => o.TaskId == attemptTaskId)
				.Select(t => t.Attempt)
				.Select(expression)
				.FirstOrDefault();
			if (data == null) throw new AttemptTaskNotFoundException(attemptTaskId);

			return data;
		}

		protected virtual int GetRemainingSeconds(IRepository<AttemptQuestionTaskSchema, int> tasksRepo, AttemptGetQuestionDto attempt)
		{
			// Elapsed time is cut to whole seconds. Each result below is the allowed budget minus
			// this value, so a negative number means the time is used up. A null ExamTotalSeconds
			// counts as 0.
			DateTime now = DateTime.Now;
			int attemptTotalSeconds = attempt.ExamTotalSeconds ?? 0;
			int attemptSpentSeconds = (int)now.Subtract(attempt.StartTime).TotalSeconds;
			switch (attempt.ExamTimeMode)
			{
				// The whole exam shares one budget: with ExamTotalSeconds 2 and 90 s spent, 2 * 60
				// - 90 = 30 remain.
				case ExamTimeLimit.ExamTotalTime:
					return attemptTotalSeconds * 60 - attemptSpentSeconds;
				// The budget grows by one per-question allowance for each answered task, plus one
				// for the current task.
				case ExamTimeLimit.QuestionTotalTime:
					// Sorted newest answer first, so the first element taken below is the most
					// recently answered task.
					var tasks = tasksRepo.Where(t => t.AttemptMapped.Id == attempt.AttemptId)
						.Select(t => new
						{
							t.IsAnswered,
							t.AnswerTimestamp,
							t.GivenAnswerNumbersMapped
						})
						.OrderByDescending(t => t.AnswerTimestamp)
						.ToList();

					int answeredCount = tasks.Count(t => t.IsAnswered);

					int totalCount = tasks.Count;

					// Example: an allowance value of 1, with 2 of 5 tasks answered and 150 s
					// spent, gives 1 * 60 * 3 - 150 = 30.
					if (answeredCount < totalCount)
						return attemptTotalSeconds * 60 * (answeredCount + 1) - attemptSpentSeconds;

					// Reached only when every task is answered. If the latest answer is blank the
					// result is int.MinValue; otherwise the budget counts the answered tasks only,
					// without the extra one.
					bool lastAnsweredIsEmpty = String.IsNullOrWhiteSpace(tasks.FirstOrDefault().GivenAnswerNumbersMapped);
					return !lastAnsweredIsEmpty
						? attemptTotalSeconds * 60 * answeredCount - attemptSpentSeconds
						: int.MinValue;
			}

			// Any mode other than the two above yields int.MinValue, which CreateNavigationResult
			// treats as out of time.
			return int.MinValue;
		}

		protected virtual TaskNavigationResult CreateNavigationResult(IRepository<AttemptQuestionTaskSchema, int> tasksRepo, TDto attempt)
		{
			// A finished attempt starts in the Finished state; any other starts as None until the
			// timing checks below.
			var result = new TaskNavigationResult
			{
				NavigationState = attempt.IsFinished ? TaskNavigationState.Finished : TaskNavigationState.None,
				NavigationAllowed = attempt.AllowNavigateQuestions,
				ExamTimeMode = attempt.ExamTimeMode,
				TicketNumber = attempt.TicketNumber,
				QuestionsCount = attempt.QuestionsCount,
			};

			// In fixed-time mode RemainingSeconds holds the seconds elapsed since start, and no
			// out-of-time check is made.
			if (result.ExamTimeMode == ExamTimeLimit.ExamFixedTime)
				result.RemainingSeconds = (int)DateTime.Now.Subtract(attempt.StartTime).TotalSeconds;

			if (result.ExamTimeMode != ExamTimeLimit.ExamFixedTime && !result.NavigationState.HasFlag(TaskNavigationState.Finished))
			{
				result.TotalSeconds = attempt.ExamTotalSeconds;
				result.RemainingSeconds = GetRemainingSeconds(tasksRepo, attempt);

				// Zero or less, int.MinValue included, replaces the whole state with OutOfTime
				// rather than adding a flag.
				if (result.RemainingSeconds.Value <= 0)
				{
					result.NavigationState = TaskNavigationState.OutOfTime;
				}
			}

			return result;
		}

		/// <summary>
		/// A null dto leaves Question unset and adds NoQuestions to the existing state. Null
		/// answers become an empty array, so GivenAnswers is never null.
		/// </summary>
		protected virtual void SetResultQuestion(TaskNavigationResult result, NumberedQuestionDto dto, int[] answers, bool shuffleAnswers)
		{
			if (dto != null)
			{
				result.Question = new ShuffledCachedQuestionWrapper(dto.Question, Shuffler, shuffleAnswers);
				result.QuestionNumber = dto.Number;
			}
			else
			{
				result.NavigationState |= TaskNavigationState.NoQuestions;
			}

			result.GivenAnswers = answers ?? new int[] {};
		}

		/// <summary>
		/// Uses the caller's repository inside the caller's unit of work, and works out the
		/// navigation state before looking up the question.
		/// </summary>
		protected TaskNavigationResult NavigateToNextNotAnswered(IRepository<AttemptQuestionTaskSchema, int> tasksRepo, Guid attemptId)
		{
			TDto attempt = GetAttemptData(attemptId);

			TaskNavigationResult result = CreateNavigationResult(tasksRepo, attempt);
			NumberedQuestionDto questionDto = GetNextQuestion(attempt);

			SetResultQuestion(result, questionDto, null, attempt.RandomAnswersOrder);

			return result;
		}

		protected TaskNavigationResult NavigateTo(IRepository<AttemptQuestionTaskSchema, int> tasksRepo, int attemptTaskId)
		{
			TDto attempt = GetAttemptDataByTaskId(tasksRepo, attemptTaskId);

			// Checked before the result is built, so a refused jump reads nothing beyond the
			// attempt data.
			if (!attempt.AllowNavigateQuestions)
				throw new InvalidOperationException("Navigation not allowed");

			TaskNavigationResult result = CreateNavigationResult(tasksRepo, attempt);

			AttemptQuestionTaskSchema task = tasksRepo.GetById(attemptTaskId);

			// A task that GetById does not find yields no question and no answers, which
			// SetResultQuestion reports as NoQuestions.
			NumberedQuestionDto questionDto = task == null
				? null
				: new NumberedQuestionDto { Question = task.QuestionMapped, Number = task.Order, QuestionsCount = task.AttemptMapped.TasksCount };

			int[] answers = task != null ? task.GivenAnswerNumbers : new int[] { };

			SetResultQuestion(result, questionDto, answers, attempt.RandomAnswersOrder);
			return result;
		}

		public virtual TaskNavigationResult NavigateToNextNotAnswered(Guid attemptId)
		{
			// The repository is created before the unit of work opens and is passed down for every
			// query in the call. Nothing is committed here.
			IRepository<AttemptQuestionTaskSchema, int> tasksRepo = RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>();
			using (UnitOfWorkFactory.Create())
			{
				return NavigateToNextNotAnswered(tasksRepo, attemptId);
			}
		}

		public virtual TaskNavigationResult NavigateTo(int attemptTaskId)
		{
			IRepository<AttemptQuestionTaskSchema, int> tasksRepo = RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>();
			using (UnitOfWorkFactory.Create())
			{
				return NavigateTo(tasksRepo, attemptTaskId);
			}
		}
	}
}
