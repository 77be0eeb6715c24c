/*
 * Records a candidate's answer to one question of an exam attempt and works out whether it is
 * correct. SetAnswers loads the attempt, finds its task row, reads the question's cached answer
 * options for the attempt's course, and for event-store replays turns answer numbers into ids. It
 * then builds the stored HTML answer text, the given answer numbers and the correctness flag,
 * which depend on the answer type. It changes the loaded schema objects in place and calls no save
 * itself. The two decorators run the writer and the finalizer inside a unit of work and commit it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using ServiceStack.Text;
using System.Text.RegularExpressions;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	/// <summary>
	/// Answer writer that uses NHibernate-backed repositories; the decorator below supplies the
	/// unit of work it runs in.
	/// </summary>
	public class NHibernateAttemptAnswerWriter : IAttemptAnswerWriter
	{
		protected readonly IRepositoryFactory RepositoryFactory;
		/// <summary>
		/// Matches a quoted src attribute whose path holds QuestionImages, a GUID, a numeric
		/// version and a file name, with named groups for each part.
		/// </summary>
		private readonly Regex _questionImageRegExp = new Regex(@"(?<tagname>src)\s*=\s*""(?<link>(?<="")[\w\d.\-\/:]*)?(?<api>api-exam)?\/QuestionImages\/(?<questionId>[({]?[a-fA-F0-9]{8}[-]?(?:[a-fA-F0-9]{4}[-]?){3}[a-fA-F0-9]{12}[})]?)\/(?<version>\d+)\/(?<filename>[\w\d.-]*(?=""))""", RegexOptions.Compiled);
		/// <summary>
		/// Matches each whole img tag so its attributes can be checked for an image hash.
		/// </summary>
		private readonly Regex _imageRegExp = new Regex(@"<img\s+([^>]*)(.*?)[^>]*>", RegexOptions.Compiled);
		/// <summary>
		/// Captures a data-hash attribute whose value is in base64 characters with up to two
		/// padding signs.
		/// </summary>
		private readonly Regex _imageHashRegExp = new Regex(@"data-hash\s*=\s*""(?<hash>[a-zA-Z0-9+/]+={0,2})""", RegexOptions.Compiled);

		public NHibernateAttemptAnswerWriter(IRepositoryFactory repoFactory)
		{
			RepositoryFactory = repoFactory;
		}

		/// <summary>
		/// Returns the task's correctness flag. It throws if the attempt is missing or finished. If
		/// an already answered task gets the same answer again, it returns early and the timestamp
		/// stays as it was.
		/// </summary>
		public bool SetAnswers(Guid attemptId, Guid questionId, GivenAnswersInfo answersInfo)
		{
			var attempt = RepositoryFactory.CreateFor<AttemptSchema, Guid>()
				.Fetch(a => a.TestMapped)
				.FirstOrDefault(a => a.Id == attemptId);

			if (attempt == null)
				throw new AttemptNotFoundException(attemptId);

			if (attempt.IsFinished)
				throw new AttemptFinishedException();

			// Limits the cached answers to rows whose question belongs to this attempt's test, as
			// well as matching the question id.
			var courseId = attempt.TestMapped.Id;
			var currentAnswerTask = GetTaskForAnswer(attemptId, questionId, attempt);

			var cachedAnswerRepo = RepositoryFactory.CreateFor<CachedAnswerSchema, int>();
			var cachedImageRepo = RepositoryFactory.CreateFor<CachedImageSchema, int>();
			var answers = cachedAnswerRepo.Where(a => a.QuestionMapped.UniqueId == questionId && a.QuestionMapped.TopicMapped.CourseMapped.Id == courseId).ToList();

			// Event-store replays send answer Numbers, not ids. Example: numbers [2,5] against
			// options numbered 1 to 4 map to one id, so the count changes from 2 to 1 and the
			// method throws. ToDictionary throws if two options share a Number.
			if (answersInfo.IsFromEventStore && answersInfo.Ids != null && answersInfo.Ids.Length > 0)
			{
				var answersDictionary = answers.ToDictionary(e => e.Number);
				var oldAnswerIdsCount = answersInfo.Ids.Length;
				// Serialized before Ids is replaced, so the error message can show the input as it
				// came in.
				var oldAnswerIds = TypeSerializer.Dump(answersInfo);

				answersInfo.Ids = answersInfo.Ids
					.Where(number => answersDictionary.ContainsKey(number))
					.Select(number => answersDictionary[number].Id)
					.ToArray();

				var newAnswerIds = TypeSerializer.Dump(answersInfo);

				if (oldAnswerIdsCount != answersInfo.Ids.Length)
				{
					throw new InvalidOperationException(string.Format("Failed to set answer from event store: inconsistent answers. Attempt: [{0}], question: [{1}], source answers: [{2}], mapped answers: [{3}].", attemptId, questionId, oldAnswerIds, newAnswerIds));
				}
			}

			// In a questionnaire every answer counts as correct, and a changed answer skips both
			// the same-answer check and the navigation check.
			var isQuestionnaire = attempt.TestMapped.IsQuestionnaire.HasValue && attempt.TestMapped.IsQuestionnaire.Value;
			if (isQuestionnaire)
			{
				currentAnswerTask.IsCorrect = true;
			}

			switch (answersInfo.Type)
			{
				case CourseAnswerType.Single:
				case CourseAnswerType.Multiple:
					if (answersInfo.Ids == null || answersInfo.Ids.Length == 0)
					{
						// An empty selection sets the placeholder only on the first answer; the
						// task is still marked answered below.
						if (!currentAnswerTask.IsAnswered)
							currentAnswerTask.AnswerText = "<ul></ul>";
					}
					else
					{
						// Sorted by Number, so the order of selection does not matter. Ids with no
						// cached option are dropped without an error.
						var arrangedAnswers = answers.Where(a => answersInfo.Ids.Contains(a.Id)).OrderBy(n => n.Number).ToArray();
						var normalizedNumbers = arrangedAnswers.Select(a => a.Number).ToArray();
						if (currentAnswerTask.IsAnswered && !isQuestionnaire)
						{
							// The same set as before returns the stored result. A different one is
							// allowed only if the attempt permits navigation or the call is a
							// replay.
							if (new HashSet<int>(normalizedNumbers).SetEquals(currentAnswerTask.GivenAnswerNumbers))
								return currentAnswerTask.IsCorrect;
							ValidateAllowNavigateQuestions(attempt, answersInfo.IsFromEventStore);
						}

						currentAnswerTask.GivenAnswerNumbers = normalizedNumbers;
						currentAnswerTask.AnswerText = FormatGivenAnswersAsHtmlUlList(arrangedAnswers);
						if (!isQuestionnaire)
							currentAnswerTask.IsCorrect = answersInfo.IsFromEventStore ? answersInfo.IsCorrect : GetOrderedCorrectAnswerIds(answers).SequenceEqual(answersInfo.Ids.NormalizeAnswerNumbers());
					}

					break;
				case CourseAnswerType.Sorted:
					if (answersInfo.Ids == null || answersInfo.Ids.Length == 0)
					{
						if (!currentAnswerTask.IsAnswered)
							currentAnswerTask.AnswerText = "<ul></ul>";
					}
					else
					{
						var fetchAnswers = answers.Where(a => answersInfo.Ids.Contains(a.Id)).ToArray();
						// The Join keeps the submitted order of Ids, so the stored numbers record
						// the order the candidate chose.
						var arrangedAnswers = answersInfo.Ids.Join(fetchAnswers, id => id, a => a.Id, (id, a) => a).ToArray();

						var normalizedNumbers = arrangedAnswers.Select(e => e.Number).ToArray();
						if (currentAnswerTask.IsAnswered && !isQuestionnaire)
						{
							// Unlike single or multiple choice, a reordering of the same options
							// counts as a changed answer.
							if (normalizedNumbers.SequenceEqual(currentAnswerTask.GivenAnswerNumbers))
								return currentAnswerTask.IsCorrect;
							ValidateAllowNavigateQuestions(attempt, answersInfo.IsFromEventStore);
						}

						currentAnswerTask.GivenAnswerNumbers = normalizedNumbers;
						currentAnswerTask.AnswerText = FormatGivenAnswersAsHtmlUlList(arrangedAnswers);
						if (!isQuestionnaire)
							currentAnswerTask.IsCorrect = answersInfo.IsFromEventStore ? answersInfo.IsCorrect : GetOrderedCorrectAnswerIds(answers).SequenceEqual(answersInfo.Ids);
					}

					break;
				case CourseAnswerType.Matched:
					if (answersInfo.Contents == null || answersInfo.Contents.Length == 0)
					{
						if (!currentAnswerTask.IsAnswered)
							currentAnswerTask.AnswerText = "<ul></ul>";
					}
					else
					{
						if (answersInfo.IsFromEventStore)
						{
							// Replayed contents use a different pair separator, which is rewritten
							// to the one FormatMatchedAnswersAsHtmlList splits on.
							answersInfo.Contents = answersInfo.Contents.Select(c => c.Replace("*answer-separator*", "*###*")).ToArray();
						}

						var content = FormatMatchedAnswersAsHtmlList(answersInfo.Contents);

						// For each img tag whose data-hash matches a cached image, the newest such
						// image by Id is used, and a QuestionImages src is rewritten to
						// /CachedImages/{id}. Tags with no hash or no match stay as they are.
						content = _imageRegExp.Replace(content, e =>
						{
							var matches = _imageHashRegExp.Match(e.Value);
							var hash = matches.Groups["hash"].Value;
							var cachedImage = matches.Success ? cachedImageRepo.Where(i => i.Hash == hash).OrderByDescending(o => o.Id).FirstOrDefault() : null;
							if (cachedImage == null)
							{
								return e.Value;
							}

							return _questionImageRegExp.Replace(e.Value, "src=\"/CachedImages/" + cachedImage.Id.ToString() + "\"");
						});

						if (currentAnswerTask.IsAnswered && !isQuestionnaire)
						{
							// The whole built HTML is compared with the stored text, so any change
							// in content or image links counts as a new answer.
							if (content == currentAnswerTask.AnswerText)
								return currentAnswerTask.IsCorrect;
							ValidateAllowNavigateQuestions(attempt, answersInfo.IsFromEventStore);
						}

						currentAnswerTask.AnswerText = content;
						// Free-text answers have no option numbers, so a single 0 is stored.
						currentAnswerTask.GivenAnswerNumbers = new[] { 0 };
						if (!isQuestionnaire)
						{
							var correctAnswers = answers.Where(a => a.IsCorrect).ToList();
							// Every correct option's Text must appear as a whole entry in
							// Contents; extra pairs do not make it wrong. With no correct options,
							// 0 equals 0 and the answer counts as correct.
							currentAnswerTask.IsCorrect = answersInfo.IsFromEventStore ? answersInfo.IsCorrect : correctAnswers.Count(a => answersInfo.Contents.Contains(a.Text)) == correctAnswers.Count;
						}
					}

					break;
				case CourseAnswerType.HandWritten:
					if (answersInfo.Contents == null || answersInfo.Contents.Length == 0)
					{
						if (!currentAnswerTask.IsAnswered)
							currentAnswerTask.AnswerText = "<ul></ul>";
					}
					else
					{
						var content = FormatHandWrittenAnswersAsHtmlList(answersInfo.Contents);

						if (currentAnswerTask.IsAnswered && !isQuestionnaire)
						{
							if (content == currentAnswerTask.AnswerText)
								return currentAnswerTask.IsCorrect;
							ValidateAllowNavigateQuestions(attempt, answersInfo.IsFromEventStore);
						}

						currentAnswerTask.AnswerText = content;
						currentAnswerTask.GivenAnswerNumbers = new[] { 0 };
						if (!isQuestionnaire)
						{
							// Comparison ignores case, outer whitespace and div tags. Every
							// submitted entry must equal some correct answer, so with no correct
							// options a non-empty answer is wrong.
							var correctAnswers = answers.Where(a => a.IsCorrect).Select(a => RemoveHtmlDefaultMarkupForHandWrittenAnswer(a.Text.Trim().ToLower())).ToList();
							currentAnswerTask.IsCorrect = answersInfo.IsFromEventStore ? answersInfo.IsCorrect : answersInfo.Contents.Select(a => RemoveHtmlDefaultMarkupForHandWrittenAnswer(a.Trim().ToLower())).All(a => correctAnswers.Any(ca => ca == a));
						}
					}

					break;
			}

			// Reached for every type, including empty selections and types the switch does not
			// handle.
			currentAnswerTask.IsAnswered = true;
			currentAnswerTask.AnswerTimestamp = DateTime.Now;

			return currentAnswerTask.IsCorrect;
		}

		/// <summary>
		/// Hook for a missing task row; this class throws, and a subclass can create the task
		/// instead.
		/// </summary>
		protected virtual AttemptQuestionTaskSchema GetTaskIfNotExist(Guid attemptId, Guid questionId, AttemptSchema attemptData)
		{
			throw new AttemptQuestionNotFoundException(attemptId, questionId);
		}

		private static string RemoveHtmlDefaultMarkupForHandWrittenAnswer(string answer)
		{
			// Callers lowercase first, so only lowercase div tags need removing.
			return answer
				.Replace("<div>", string.Empty)
				.Replace("</div>", string.Empty);
		}

		private static string FormatGivenAnswersAsHtmlUlList(CachedAnswerSchema[] givenAnswers)
		{
			// One answer is stored as its bare text; none or several become a ul list, for example
			// "<ul></ul>" when no submitted id matched.
			return givenAnswers.Length != 1
				? "<ul>" + String.Concat(givenAnswers.Select(a => "<li>" + a.Text + "</li>")) + "</ul>"
				: givenAnswers[0].Text;
		}

		private static string FormatMatchedAnswersAsHtmlList(string[] answers)
		{
			// Each entry must contain the separator so that both cells exist. A hidden paragraph
			// puts a marker text between the two cells of each row.
			var innerTable = String.Concat(answers.Select(a => a.Split("*###*")).Select(a => "<tr><td style=\"border: 1px solid black;\">" + a[0] + "</td><p style=\"display: none;\">MATCHED PARTS SEPARATOR</p><td style=\"border: 1px solid black;\">" + a[1] + "</td></tr>"));

			return "<table><tbody>" + innerTable + "</tbody></table>";
		}

		private static string FormatHandWrittenAnswersAsHtmlList(string[] answers)
		{
			return answers.Length != 1
				? "<ul>" + String.Concat(answers.Select(a => "<li>" + a + "</li>")) + "</ul>"
				: answers[0];
		}

		private AttemptQuestionTaskSchema GetTaskForAnswer(Guid attemptId, Guid questionId, AttemptSchema attemptData)
		{
			var cachedTaskRepo = RepositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>();
			// The task is found by attempt id and the question's UniqueId.
			var currentTask = cachedTaskRepo.FirstOrDefault(t => t.AttemptMapped.Id == attemptId && t.QuestionMapped.UniqueId == questionId);
			return currentTask ?? GetTaskIfNotExist(attemptId, questionId, attemptData);
		}

		private static int[] GetOrderedCorrectAnswerIds(ICollection<CachedAnswerSchema> answers)
		{
			// Ids of the correct options in Number order, the reference that SetAnswers compares
			// against.
			return answers.Where(a => a.IsCorrect).OrderBy(e => e.Number).Select(a => a.Id).NormalizeAnswerNumbers().ToArray();
		}

		private static void ValidateAllowNavigateQuestions(AttemptSchema attempt, bool isFromEventStore)
		{
			// Throws only when navigation is turned off and the change does not come from an
			// event-store replay.
			if (!attempt.Settings.AllowNavigateQuestions && !isFromEventStore)
				throw new AttemptChangeAnswerNotAllowedException(); 
		}
	}

	/// <summary>
	/// Runs the wrapped writer inside a new unit of work and commits it after a normal return. If
	/// the writer throws, Commit is skipped and the unit is disposed.
	/// </summary>
	public class NHibernateAttemptAnswerWriterDecorator : IAttemptAnswerWriter
	{
		private readonly IAttemptAnswerWriter _attemptAnswerWriter;
		private readonly IUnitOfWorkFactory _uowFactory;

		public NHibernateAttemptAnswerWriterDecorator(IAttemptAnswerWriter attemptAnswerWriter, IUnitOfWorkFactory uowFactory)
		{
			_attemptAnswerWriter = attemptAnswerWriter;
			_uowFactory = uowFactory;
		}

		public bool SetAnswers(Guid attemptId, Guid questionId, GivenAnswersInfo answers)
		{
			bool result;

			using (var unit = _uowFactory.Create())
			{
				result = _attemptAnswerWriter.SetAnswers(attemptId, questionId, answers);

				unit.Commit();
			}

			return result;
		}
	}

	public class NHibernateAttemptFinalizerDecorator<TEntity> : IAttemptFinalizer<TEntity>
		where TEntity : Attempt
	{
		private readonly IAttemptFinalizer<TEntity> _attemptFinalizer;
		private readonly IUnitOfWorkFactory _uowFactory;

		public NHibernateAttemptFinalizerDecorator(IAttemptFinalizer<TEntity> attemptFinalizer, IUnitOfWorkFactory uowFactory)
		{
			if (attemptFinalizer == null)
				throw new ArgumentNullException("attemptFinalizer");

			_attemptFinalizer = attemptFinalizer;
			_uowFactory = uowFactory;
		}

		public Calvanex.Domain.Exam.Entities.Pseudo.AttemptFinalizationResult<TEntity> FinalizeAttempt(Guid attemptId, DateTime? finishTime = null, bool isTimerFinish = false, string ipAddress = "")
		{
			using (var unit = _uowFactory.Create())
			{
				var result = _attemptFinalizer.FinalizeAttempt(attemptId, finishTime, isTimerFinish, ipAddress);
				// An attempt that was already finalized disposes the unit without committing, and
				// the result is still returned.
				if (!result.AlreadyFinalized)
					unit.Commit();

				return result;
			}
		}
	}
}
