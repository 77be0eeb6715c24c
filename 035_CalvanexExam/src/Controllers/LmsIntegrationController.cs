/*
 * Serves the JSONP endpoints an LMS front end calls to run exams. Authorize resolves or registers
 * an employee by workplace token and returns its id. Get-courses lists the courses with statuses
 * for a time window. Enter-exam creates or resumes an attempt, answer records replies and may
 * finalize the profile, and exam-result builds a per-question digest. Attempts are read untracked
 * and written back through repository calls that carry event collections. The injected
 * EmployeeActivity holds per-login state: exam entry acquires it, quit releases it, and
 * change-activity acquires preparation or releases it.
 */
namespace Calvanex.Exam.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Calvanex.Exam.Domain;
	using Calvanex.Exam.Domain.Dto;
	using Calvanex.Exam.Domain.Entities;
	using Calvanex.Exam.Domain.Repositories;
	using Calvanex.Exam.Domain.ValueObjects;
	using Calvanex.Exam.Exeptions;
	using Calvanex.Package;
	using Calvanex.Web.Controllers.Users;
	using Microsoft.AspNetCore.Mvc;
	using Calvanex.Exam.Dal.Ef.CalvanexCatalogue;
	using Microsoft.Extensions.Configuration;
	using Microsoft.EntityFrameworkCore;
	using System.Linq;
	using System.Collections.ObjectModel;

	/// <summary>
	/// The [controller] token resolves to the class name without the Controller suffix, so every
	/// action below sits under api/LmsIntegration.
	/// </summary>
	[Route("api/[controller]")]
	[ApiController]
	public class LmsIntegrationController : JsonpController
	{
		private readonly IRepository<Employee, Guid> _employeeRepository;
		private readonly ILmsContextRepository _lmsContextRepository;
		private readonly IAttemptFactory _attemptFactory;
		private readonly IRepository<Attempt, Guid> _attemptRepository;
		private readonly ICourseRepository _courseRepository;
		private readonly IAnswerShuffler _answerShuffler;
		private readonly IProfileRepository _profileRepository;
		private readonly IProfileFinalizer _profileFinalizer;
		private readonly ICourseService _courseService;
		private readonly IExamSettingsRepository _examSettingsRepository;
		private readonly IGroupRepository _groupRepository;
		private readonly INodeRepository _nodeRepository;
		private readonly IConfiguration _configuration;
		/// <summary>
		/// Per-login activity state that decides whether an employee may enter the exam or
		/// preparation while another session holds that login.
		/// </summary>
		private readonly EmployeeActivity _employeeActivity;

		public LmsIntegrationController(
			IRepository<Employee, Guid> employeeRepository,
			ILmsContextRepository lmsContextRepository,
			IRepository<Attempt, Guid> attemptRepository,
			ICourseRepository courseRepository,
			IAttemptFactory attemptFactory,
			IAnswerShuffler answerShuffler,
			IProfileRepository profileRepository,
			IProfileFinalizer profileFinalizer,
			ICourseService courseService,
			IExamSettingsRepository examSettingsRepository,
			IGroupRepository groupRepository,
			INodeRepository nodeRepository,
			IConfiguration configuration,
			EmployeeActivity employeeActivity)
			: base(configuration)
		{
			_employeeRepository = employeeRepository;
			_lmsContextRepository = lmsContextRepository;
			_attemptFactory = attemptFactory;
			_attemptRepository = attemptRepository;
			_courseRepository = courseRepository;
			_answerShuffler = answerShuffler;
			_profileRepository = profileRepository;
			_profileFinalizer = profileFinalizer;
			_courseService = courseService;
			_examSettingsRepository = examSettingsRepository;
			_groupRepository = groupRepository;
			_nodeRepository = nodeRepository;
			_configuration = configuration;
			_employeeActivity = employeeActivity;
		}

		[HttpGet]
		[Route("lms-context")]
		public async Task<IActionResult> GetLmsContext(
			string callback,
			string node)
		{
			// The node string goes straight to the repository, and the result is wrapped for the
			// given JSONP callback.
			var response = await _lmsContextRepository.GetAsync(node);

			return Jsonp(callback, response);
		}

		[HttpGet]
		[Route("authorize")]
		public async Task<IActionResult> Authorize(
			string callback,
			int profileId,
			string login,
			string personnelNumber,
			string fullName,
			string email,
			string organization,
			string position,
			string calvanexNodeName,
			Guid? workPlaceToken)
		{
			// An Empty value from GetWorkPlaceToken counts as no token. Only then is the
			// workPlaceToken url parameter used, so a non-empty token from GetWorkPlaceToken
			// always wins over the parameter.
			var token = GetWorkPlaceToken();

			if (token == Guid.Empty)
			{
				if (!workPlaceToken.HasValue)
				{
					throw new Exception("Param [WorkPlaceToken] must be presented either as request cookie or as url param.");
				}

				token = workPlaceToken.Value;
			}

			var employee = new Employee
			{
				ProfileId = profileId,
				Login = login,
				PersonnelNumber = personnelNumber,
				FullName = fullName,
				Email = email,
				Organization = organization,
				Position = position,
				WorkPlaceToken = token,
				CalvanexNodeName = calvanexNodeName,
			};

			// Token, full name and node name always have to match. Login and personnel number
			// narrow the match only when they are non-blank, so a call with an empty login matches
			// a stored employee with any login.
			var employeeFromDbQuery = _employeeRepository
				.GetAll()
				.Where(e => e.WorkPlaceToken == employee.WorkPlaceToken
						 && e.FullName == employee.FullName
						 && e.CalvanexNodeName == calvanexNodeName);

			if (!string.IsNullOrWhiteSpace(employee.Login))
			{
				employeeFromDbQuery = employeeFromDbQuery
					.Where(e => e.Login == employee.Login);
			}

			if (!string.IsNullOrWhiteSpace(employee.PersonnelNumber))
			{
				employeeFromDbQuery = employeeFromDbQuery
					.Where(e => e.PersonnelNumber == employee.PersonnelNumber);
			}

			// The match is read untracked, so any change is written back explicitly through
			// UpdateAsync.
			var employeeFromDb = await employeeFromDbQuery
				.AsNoTracking()
				.FirstOrDefaultAsync();

			if (employeeFromDb == null)
			{
				// A new employee gets a fresh Id and a local-time creation stamp before it is
				// stored with its add event.
				employee.Id = Guid.NewGuid();
				employee.CreatedBy = DateTime.Now;

				await _employeeRepository
					.AddAsync(employee, employee.ToAddEvent());

				employeeFromDb = employee;
			}
			else
			{
				// Only these four fields are compared, so repeat logins with unchanged data write
				// nothing and raise no update event.
				if (employeeFromDb.ProfileId != profileId ||
					employeeFromDb.Email != email ||
					employeeFromDb.Organization != organization ||
					employeeFromDb.Position != position)
				{

					employeeFromDb.ProfileId = profileId;
					employeeFromDb.Email = email;
					employeeFromDb.Organization = organization;
					employeeFromDb.Position = position;

					await _employeeRepository
						.UpdateAsync(employeeFromDb, employeeFromDb.ToUpdateEvent());
				}
			}

			return Jsonp(callback, new { employeeId = employeeFromDb.Id });
		}

		[HttpGet]
		[Route("enter-exam")]
		public async Task<IActionResult> EnterExam(
			string callback,
			Guid employeeId,
			Guid materialId,
			Guid calvanexNodeId,
			string filename,
			string courseCode,
			string courseName,
			string calvanexNodeName,
			AttemptType attemptType)
		{
			// Today's local window runs from midnight to the next midnight, end exclusive.
			var start = DateTime.Today;
			var end = start.AddDays(1);

			// Resumes only an unfinished, unpassed attempt of the same type for the same material
			// created today. An open attempt from yesterday is ignored, and a new one is created
			// instead.
			var attempt = await _attemptRepository.GetAll()
				.Include(e => e.TicketQuestionsDump)
				.Where(e => e.EmployeeId == employeeId &&
						 e.MaterialId == materialId &&
						 e.IsPassed == false &&
						 e.AttemptType == attemptType &&
						 e.FinishTime == null &&
						 e.CreatedBy >= start &&
						 e.CreatedBy < end)
				.AsNoTracking()
				.FirstOrDefaultAsync();

			var serviceLink = FetchServiceLink();

			ICollection<GivenAnswer> givenAnswersColeection = null;

			ICollection<CourseQuestion> ticketQuestions;

			if (attempt == null)
			{
				// Only the area name is used from the area info derived from the material id; the
				// second value is discarded.
				var (areaName, _) = MaterialBranchAreaProvider.GetAreaInfo(materialId);

				// The employee must also belong to the given node name; if the id exists under
				// another node, NotFoundEmployeeException is thrown.
				var employee = await _employeeRepository
					.GetAll()
					.Where(e => e.Id == employeeId && e.CalvanexNodeName == calvanexNodeName)
					.AsNoTracking()
					.FirstOrDefaultAsync();

				if (employee == null)
				{
					throw new NotFoundEmployeeException();
				}

				(attempt, ticketQuestions) = await _attemptFactory
					.CreateAttemptAsync(
						employeeId,
						employee.ProfileId,
						materialId,
						filename,
						courseCode,
						courseName,
						areaName,
						calvanexNodeName,
						serviceLink,
						attemptType);

				// The add event carries the generated ticket questions, and those are what a later
				// resume reads from TicketQuestionsDump.
				await _attemptRepository.AddAsync(
					attempt,
					attempt.ToAddEvent(ticketQuestions));
			}
			else
			{
				// A resumed attempt reuses the question set stored when it was created, so the
				// ticket does not change between visits.
				ticketQuestions = attempt.TicketQuestionsDump.GetQuestions();

				// Under a common time limit, PassQuestionsAsync first applies the elapsed time and
				// persists any answers it produces. For other limit types, the given answers are
				// read as stored.
				if (attempt.TimeLimitType == ExamTimeLimit.CommonTimeLimit)
				{
					givenAnswersColeection = await PassQuestionsAsync(attempt);
				}
			}

			var isQuestionnaire = await _courseService.GetIsQuestionnairePropAsync(attempt.MaterialFilepath);

			if (givenAnswersColeection == null)
			{
				givenAnswersColeection = attempt.GetGivenAnswers();
			}

			// Keyed by question id; ToDictionary throws if two given answers share a QuestionId.
			var givenAnswers = givenAnswersColeection.ToDictionary(e => e.QuestionId);

			// godMode is passed to the shuffler and decides whether correct answers are revealed.
			var godMode = await _nodeRepository.HasGodModeAsync(calvanexNodeId);

			// isRight can be true only when godMode is set and the option is correct, so in normal
			// mode every answer is sent with isRight false.
			var questions = ticketQuestions.Select(e => new
			{
				text = ProxyServerSettings.TryReplaceQuestionsLink(e.Text, serviceLink),
				questionMainImg = ProxyServerSettings.TryReplaceQuestionsLink(e.QuestionMainImg, serviceLink),
				answered = givenAnswers.ContainsKey(e.Id),
				id = e.Id.ToString(),
				answerType = (int)e.AnswerType,
				answers = _answerShuffler
					.Shuffle(e.Answers, e.AnswerType, attempt.ShuffleAnswers, godMode)
					.Select(a => new
					{
						id = a.Id,
						text = ProxyServerSettings.TryReplaceQuestionsLink(a.Text, serviceLink),
						isRight = godMode && a.IsCorrect
					})
					.ToList(),
				godMode
			}).ToList();

			return Jsonp(callback, new
			{
				attemptId = attempt.Id,
				attemptType,
				questions,
				params_ = new
				{
					navigationAllowed = attempt.NavigationAllowed,
					timeLimitType = (int)attempt.TimeLimitType,
					timeLeftInSeconds = attempt.ComputeTimeLimit(DateTime.Now),
					ticketNumber = attempt.TicketNumber,
					isQuestionnaire
				}
			});
		}

		/// <summary>
		/// PassQuestion returns every given answer plus the answers it produced for the given time.
		/// An event is built only for each produced answer, and the repository update is skipped
		/// when there are none. The full given-answer collection is returned either way.
		/// </summary>
		private async Task<ICollection<GivenAnswer>> PassQuestionsAsync(Attempt attempt)
		{
			var (givenAnswers, passedAnswers) = attempt.PassQuestion(DateTime.Now);

			if (passedAnswers != null && passedAnswers.Any())
			{
				var events = new Collection<Event>();

				foreach (var answer in passedAnswers)
				{
					events.Add(answer.ToEvent(attempt));
				}

				await _attemptRepository.UpdateAsync(attempt, events.ToArray());
			}

			return givenAnswers;
		}

		[HttpGet]
		[Route("answer")]
		public async Task<IActionResult> Answer(
			string callback,
			int profileId,
			Guid attemptId,
			Guid calvanexNodeId,
			string calvanexNodeName,
			int questionCount,
			Guid questionId,
			CourseAnswerType answerType,
			bool haveToFinish,
			[FromQuery(Name = "ids")] int[] ids,
			[FromQuery(Name = "contents")] string[] contents)
		{
			var attempt = await _attemptRepository.GetAll()
				.Where(e => e.Id == attemptId)
				.AsNoTracking()
				.FirstOrDefaultAsync();

			// Null entries in contents become empty strings in place, before the answer is built.
			for (var i = 0; i < contents.Length; i++)
			{
				if (contents[i] == null)
				{
					contents[i] = string.Empty;
				}
			}

			if (attempt == null)
			{
				throw new Exception($"Attempt [{attemptId}] does not exist.");
			}

			var events = new Collection<Event>();

			bool? isQuestionnaire = await _courseService.GetIsQuestionnairePropAsync(attempt.MaterialFilepath);

			// A finish request ignores the answer fields. An attempt that already has a FinishTime
			// is not finished again, so repeated finish calls add no finish events.
			if (haveToFinish)
			{
				if (attempt.FinishTime == null)
				{
					attempt.Finish(events);
				}
			}
			else
			{
				var givenAnswer = new GivenAnswer
				{
					AttemptId = attemptId,
					QuestionId = questionId,
					AnswerType = answerType,
					Ids = ids,
					Contents = contents
				};

				// Accept appends its events to the shared collection, which is saved together with
				// any finalize event below.
				attempt.Accept(givenAnswer, events, isQuestionnaire);
			}

			// GetValue<bool> yields false when the key is absent, so the one-attempt check stays
			// on unless configured off.
			var disableOneAttemptPerExamCheck = _configuration.GetValue<bool>(Consts.DisableOneAttemptPerExamCheck);

			var profileState = await _profileFinalizer.TryFinalizeAsync(
				profileId,
				questionCount,
				calvanexNodeName,
				calvanexNodeId,
				attempt,
				disableOneAttemptPerExamCheck);

			// When the profile passes on an exam attempt, the finalize event is added and all
			// attempts returned in the profile state are updated with the same events. Otherwise
			// only the current attempt is saved.
			if (profileState.Status == ProfileStatus.Pass && attempt.AttemptType == AttemptType.Exam)
			{
				events.Add(attempt.ToFinalizeProfileEvent());

				await _attemptRepository.UpdateManyAsync(profileState.Attempts, events.ToArray());
			}
			else
			{
				await _attemptRepository.UpdateAsync(attempt, events.ToArray());
			}

			// haveToFinish in the response reflects the attempt's state after this call, not the
			// request flag. The attempt ids are null when the profile state has no attempts.
			return Jsonp(callback, new
			{
				haveToFinish = attempt.IsFinished(),
				params_ = new
				{
					timeLimitType = attempt.TimeLimitType,
					timeLeftInSeconds = attempt.ComputeTimeLimit(DateTime.Now)
				},
				status = new
				{
					status = profileState.Status,
					percent = profileState.Percent,
					attempts = profileState.Attempts?.Select(e => e.Id).ToArray(),
				}
			});
		}

		[HttpGet]
		[Route("exam-result")]
		public async Task<IActionResult> ExamResult(
			string callback,
			Guid attemptId)
		{
			// The question dump and the employee are both loaded because the digest and the header
			// fields need them.
			var attempt = await _attemptRepository.GetAll()
					.Include(e => e.TicketQuestionsDump)
					.Include(e => e.Employee)
					.Where(e => e.Id == attemptId)
					.AsNoTracking()
					.FirstOrDefaultAsync();


			if (attempt == null)
			{
				throw new Exception($"Attempt [{attemptId}] does not exist.");
			}

			var serviceLink = FetchServiceLink();

			var isQuestionnaire = await _courseService.GetIsQuestionnairePropAsync(attempt.MaterialFilepath);

			var questions = attempt.TicketQuestionsDump.GetQuestions();

			var givenAnswers = attempt.GetGivenAnswers().ToDictionary(e => e.QuestionId);

			var questDigest = questions.Select(e =>
			{
				var answer = givenAnswers.ContainsKey(e.Id)
					? givenAnswers[e.Id]
					: null;

				// A missing answer, or one with neither ids nor contents, is reported as unasked
				// and incorrect with the single text "time exceeded".
				if (answer == null || (!answer.Ids.Any() && !answer.Contents.Any()))
				{
					return new
					{
						id = e.Id,
						text = ProxyServerSettings.TryReplaceQuestionsLink(e.Text, serviceLink),
						questionMainImg = ProxyServerSettings.TryReplaceQuestionsLink(e.QuestionMainImg, serviceLink),
						help = ProxyServerSettings.TryReplaceQuestionsLink(e.Help, serviceLink),
						answerType = e.AnswerType,
						isCorrect = false,
						asked = false,
						answers = new string[] { "time exceeded" }
					};
				}

				// Starts empty, so answer types not handled below, or answers without data,
				// produce an empty answers array.
				var ans = new string[] { };
				switch (e.AnswerType)
				{
					case CourseAnswerType.RadioButton:
					case CourseAnswerType.CheckBox:
						if(answer.Ids != null && answer.Ids.Length > 0)
						{
							// Chosen options are listed in ascending option Id order, not in the
							// order the employee picked them.
							ans = e.Answers
						.Where(oa => answer.Ids.Contains(oa.Id))
						.OrderBy(oa => oa.Id)
						.Select(oa => oa.Text).ToArray();
						}

						break;

					case CourseAnswerType.Sorting:
						if (answer.Ids != null && answer.Ids.Length > 0)
						{
							// Sorting keeps the employee's order. For Ids [7, 3, 5], the texts
							// come out as option 7, then 3, then 5. Any id with no matching option
							// is dropped.
							var answers = e.Answers.Where(oa => answer.Ids.Contains(oa.Id));

							ans = answers.Count() > 0
								? answers
							.OrderBy(c => Array.FindIndex(answer.Ids, x => x == c.Id))
							.Select(oa => oa.Text).ToArray()
								: ans;
						}

						break;

					// Free-text and sequence answers are returned as the raw contents the employee
					// sent.
					case CourseAnswerType.Text:
					case CourseAnswerType.Sequence:
						if (answer.Contents != null && answer.Contents.Length > 0)
						{
							ans = answer.Contents;
						}

						break;
				}

				return new 
				{
					id = e.Id,
					text = ProxyServerSettings.TryReplaceQuestionsLink(e.Text, serviceLink),
					questionMainImg = ProxyServerSettings.TryReplaceQuestionsLink(e.QuestionMainImg, serviceLink),
					help = ProxyServerSettings.TryReplaceQuestionsLink(e.Help, serviceLink),
					answerType = e.AnswerType,
					isCorrect = answer.IsCorrect,
					asked = true,
					answers = ans.Select(a => ProxyServerSettings.TryReplaceQuestionsLink(a, serviceLink)).ToArray()
				};
			}).ToList();

			// Duration runs from creation to finish and is null for an unfinished attempt.
			var duration = attempt.FinishTime.HasValue
				? attempt.FinishTime.GetValueOrDefault() - attempt.CreatedBy
				: (TimeSpan?)null;

			var response = new
			{
				questDigest,
				title = attempt.MaterialName,
				code = attempt.MaterialCode,
				description = "-",
				imageClass = MaterialBranchAreaProvider.GetImageClassByAreaName(attempt.KnowledgeAreaName),
				knowledgeArea = attempt.KnowledgeAreaName,
				createdBy = attempt.CreatedBy.ToString("dd.MM.yyyy HH:mm:ss"),
				duration = duration.HasValue ? duration.GetValueOrDefault().ToString("hh\\:mm\\:ss") : null,
				ticketNumber = attempt.TicketNumber,
				maxErrors = attempt.MaxErrors,
				mistakesCount = attempt.MistakesCount,
				isPassed = attempt.IsPassed,
				endTime = attempt.FinishTime.HasValue ? attempt.FinishTime.GetValueOrDefault().ToString("dd.MM.yyyy HH:mm:ss") : null,
				organization = string.IsNullOrEmpty(attempt.Employee.Organization) ? "-" : attempt.Employee.Organization,
				position = string.IsNullOrEmpty(attempt.Employee.Position) ? "-" : attempt.Employee.Position,
				fullName = attempt.Employee.FullName,
				responsibleForExam = attempt.ResponsibleForExam,
				isQuestionnaire = isQuestionnaire.HasValue && isQuestionnaire.Value
			};

			// Without a callback, the same object is returned as plain JSON.
			return callback != null
				? Jsonp(callback, response)
				: Ok(response);
		}

		[HttpGet]
		[Route("get-html-exam-courses-list")]
		public async Task<IActionResult> GetExam(string callback, string nodeName, Guid employeeId, int profileId)
		{
			// Every request is refused with NotActivatedException unless the global activation
			// info reports itself actual.
			if(!GlobalState.ActivationInfo.IsActual())
			{
				throw new NotActivatedException();
			}

			var lmsGroup = await _groupRepository.GetLmsGroupAsync(nodeName);

			if(!lmsGroup.AllowExam)
			{
				throw new GroupIsDisabledForExamOrPreparationException(lmsGroup.Name);
			}

			var settings = await _examSettingsRepository.GetLmsExamSettingsAsync(nodeName, profileId);

			// Activity tracking applies only when the settings forbid running exam and preparation
			// at the same time.
			if (!settings.IsSimultaneousexamAndPreparationAllowed)
			{
				var employee = await _employeeRepository.GetAll()
				   .Where(e => e.Id == employeeId)
				   .AsNoTracking()
				   .FirstOrDefaultAsync();

				if (employee == null)
				{
					throw new NotFoundEmployeeException();
				}

				// The login's activity is released before the check only when the group does not
				// allow exam preparation.
				if (!lmsGroup.AllowExamPreparation)
				{
					_employeeActivity.Release(employee.Login);
				}

				// The check is made for the Exam state; when it returns false, the response is the
				// simultaneous-action page instead of the course list.
				var acquired = _employeeActivity.CheckActivityState(employee.Login, EmployeeActivity.EmployeeState.Exam);
				if (!acquired)
				{
					return await StaticFilesController.GetExceptionStringOnSimultaneuosAction(callback);
				}
			}

			return await StaticFilesController.GetExamCoursesList(callback);
		}

		[HttpGet]
		[Route("get-html-quit-exam")]
		public async Task<IActionResult> QuitExam(string callback, Guid employeeId)
		{
			var employee = await _employeeRepository.GetAll()
			   .Where(e => e.Id == employeeId)
			   .AsNoTracking()
			   .FirstOrDefaultAsync();

			if (employee == null)
			{
				throw new NotFoundEmployeeException();
			}

			// Releases the login's activity regardless of group or exam settings.
			_employeeActivity.Release(employee.Login);

			return await StaticFilesController.GetQuitExam(callback);
		}

		[HttpPost]
		[Route("change-activity")]
		public ActionResult ChangeActivity([FromBody] EmployeeActivity.ActivityRequest model)
		{
			// The comparison is exact and case-sensitive; any other action, including null,
			// releases the login and reports true.
			if (model.Action == "Acquire")
			{
				var res = _employeeActivity.CheckActivityState(model.Login, EmployeeActivity.EmployeeState.Preparation);
				return Ok(new { Result = res });
			}
			else
			{
				_employeeActivity.Release(model.Login);
				return Ok(new { Result = true });
			}
		}

		[HttpGet]
		[Route("get-courses")]
		public async Task<IActionResult> GetCourses(
			string callback,
			int profileId,
			string nodeName,
			Guid nodeId,
			Guid employeeId,
			AttemptType attemptType)
		{
			// A fresh settings object is filled below and returned to the client with the courses.
			var settings = new LmsSettings();

			var flat = await _profileRepository.GetFlatProfileAsync(
				profileId,
				employeeId,
				nodeName);

			// True when the flat profile has no JSON settings, or when every entry in Settings is
			// non-null and has all its themes passed.
			var additionalEventIsPassed = 
				flat.JsonSettings.Any() == false ||
				flat.Settings.All(s => s != null && s.IsAllThemesPassed());

			// An empty material list skips the repository call and yields no courses.
			var courses = flat.MaterialIds.Any()
				? await _courseRepository.GetPersonalCoursesAsync(nodeId, flat.MaterialIds)
				: new List<Course>();

			// The window covers periodInDays calendar days ending today. With 3 days on the 10th,
			// start is the 8th at 00:00 and end is the 11th at 00:00, inclusive. With 1 day, start
			// is today.
			var periodInDays = await _examSettingsRepository.GetDurationOfExamAsync(nodeName);

			var periodEnd = DateTime.Today;
			var periodStart = periodEnd.AddDays(-(periodInDays - 1));
			periodEnd = periodEnd.AddDays(1);

			var attempts = await _attemptRepository
				.GetAll()
				.Where(e => e.EmployeeId == employeeId &&
						 flat.MaterialIds.Contains(e.MaterialId))
				.Where(e => e.CreatedBy <= periodEnd &&
						 e.CreatedBy >= periodStart)
				.AsNoTracking()
				.ToListAsync();

			// The requested attempt type is honoured only when a preliminary exam is required;
			// otherwise it is forced to Exam.
			settings.AttemptType = flat.IsPreliminaryExamRequired
				? attemptType
				: AttemptType.Exam;

			var disableOneAttemptPerExamCheck =
				_configuration.GetValue<bool>(Consts.DisableOneAttemptPerExamCheck);

			// The Status values checked below are those the courses hold after this call, which
			// receives the attempts from the window.
			_courseService.SetCoursesStatuses(
				attempts,
				courses,
				settings.AttemptType,
				disableOneAttemptPerExamCheck);

			// Activation fields are copied only when the profile requires a code, so they stay
			// unset otherwise.
			if (flat.IsActivationCodeRequired)
			{
				settings.ActivationCode = flat.ActivationCode;
				settings.ActivationMessage = flat.ActivationMessage;
				settings.IsActivationCodeRequired = flat.IsActivationCodeRequired;
			}

			settings.IsPreliminaryExamRequired = flat.IsPreliminaryExamRequired;
			settings.QuestionCount = await _courseService.GetCountQuestionsAsync(courses);

			// True when every course is Allowed or Passed; with no courses, All returns true.
			var courseStatusExists =
				courses.All(c => (c.Status == CourseStatus.Allowed ||
								  c.Status == CourseStatus.Passed));

			return Jsonp(callback, new
			{
				settings,
				courses,
				paramsInfo = new
				{
					profileName = flat.Name,
					coursesCount = courses.Count,
					additionalEventIsPassed,
					courseStatusExists
				}
			});
		}
	}
}
