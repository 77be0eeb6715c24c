using Newtonsoft.Json;
using Calvanex.Exam.Domain.Entities.Exceptions;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// One pass of an employee through a ticket of a course. The questions with their right answers
/// are kept in MinimalisticTicketQuestionsDump (JSON), the given answers in GivenAnswers (JSON).
/// </summary>
public class Attempt : Entity<Guid>
{
    public Guid EmployeeId { get; set; }
    public Employee Employee { get; set; }
    public Guid MaterialId { get; set; }
    public string MaterialCode { get; set; }
    public string MaterialName { get; set; }
    public string MaterialFilepath { get; set; }
    public string KnowledgeAreaName { get; set; }
    public string CalvanexNodeName { get; set; }
    public string ResponsibleForExam { get; set; }
    public AttemptType AttemptType { get; set; }
    public int TicketNumber { get; set; }
    public int QuestionsCount { get; set; }
    public int MaxErrors { get; set; }
    public int MistakesCount { get; set; }
    public bool IsPassed { get; set; }
    public DateTime? FinishTime { get; set; }
    public bool NavigationAllowed { get; set; }
    public bool ShuffleAnswers { get; set; }
    public ExamTimeLimit TimeLimitType { get; set; }

    /// <summary>
    /// Minutes: for the whole ticket, or for each question.
    /// </summary>
    public int? TimeLimit { get; set; }

    public string MinimalisticTicketQuestionsDump { get; set; }
    public string GivenAnswers { get; set; }
    public TicketQuestionsDump TicketQuestionsDump { get; set; }
    public ProfileResult ProfileResult { get; set; }

    public bool IsFinished() => FinishTime != null;

    public ICollection<GivenAnswer> GetGivenAnswers()
        => string.IsNullOrEmpty(GivenAnswers)
            ? new List<GivenAnswer>()
            : JsonConvert.DeserializeObject<List<GivenAnswer>>(GivenAnswers);

    /// <summary>
    /// Seconds left, never below zero; null without a time limit. Under a limit for each question
    /// every answered question adds its share to the time.
    /// </summary>
    public int? ComputeTimeLimit(DateTime now)
    {
        if (TimeLimit == null || TimeLimitType == ExamTimeLimit.NoLimit)
            return null;

        var spentSeconds = (int)(now - CreatedBy).TotalSeconds;
        var totalSeconds = TimeLimitType == ExamTimeLimit.TimeForQuestion
            ? TimeLimit.Value * 60 * (GetGivenAnswers().Count + 1)
            : TimeLimit.Value * 60;
        return Math.Max(0, totalSeconds - spentSeconds);
    }

    /// <summary>
    /// Checks the answer against the ticket, keeps it and counts the mistakes. The attempt is
    /// finished when every question is answered, when the mistakes pass MaxErrors, or when the
    /// time is over. A questionnaire has no wrong answers.
    /// </summary>
    public void Accept(GivenAnswer givenAnswer, ICollection<Event> events, bool? isQuestionnaire)
    {
        if (IsFinished())
            throw new AttemptAlreadyFinishedException(Id);

        var givenAnswers = GetGivenAnswers();
        var previous = givenAnswers.FirstOrDefault(e => e.QuestionId == givenAnswer.QuestionId);
        if (previous != null && !NavigationAllowed)
            throw new NavigationNotAllowedException(givenAnswer.QuestionId);

        var question = GetQuestions().FirstOrDefault(e => e.Id == givenAnswer.QuestionId)
            ?? throw new InvalidOperationException($"Question [{givenAnswer.QuestionId}] is not in attempt [{Id}].");

        givenAnswer.AttemptId = Id;
        givenAnswer.AnswerType = question.AnswerType;
        givenAnswer.Ids ??= Array.Empty<int>();
        givenAnswer.Contents ??= Array.Empty<string>();
        givenAnswer.IsCorrect = isQuestionnaire == true || IsCorrect(question, givenAnswer);

        if (previous != null)
            givenAnswers.Remove(previous);
        givenAnswers.Add(givenAnswer);
        SetGivenAnswers(givenAnswers);
        events.Add(givenAnswer.ToEvent(this));

        if (givenAnswers.Count >= QuestionsCount
            || MistakesCount > MaxErrors && isQuestionnaire != true
            || ComputeTimeLimit(DateTime.Now) == 0)
        {
            Finish(events);
        }
    }

    /// <summary>
    /// Once the common time is over, every question not answered yet is passed: it gets an empty,
    /// wrong answer. Returns all given answers and the ones passed now.
    /// </summary>
    public (ICollection<GivenAnswer> GivenAnswers, ICollection<GivenAnswer> PassedAnswers) PassQuestion(DateTime now)
    {
        var givenAnswers = GetGivenAnswers();
        if (IsFinished() || ComputeTimeLimit(now) != 0)
            return (givenAnswers, null);

        var answered = givenAnswers.Select(e => e.QuestionId).ToHashSet();
        var passed = GetQuestions()
            .Where(q => !answered.Contains(q.Id))
            .Select(q => new GivenAnswer
            {
                AttemptId = Id,
                QuestionId = q.Id,
                AnswerType = q.AnswerType,
                Ids = Array.Empty<int>(),
                Contents = Array.Empty<string>(),
                IsCorrect = false
            })
            .ToList();

        foreach (var answer in passed)
            givenAnswers.Add(answer);
        SetGivenAnswers(givenAnswers);
        return (givenAnswers, passed);
    }

    /// <summary>
    /// Unanswered questions count as mistakes. Passed: no more mistakes than MaxErrors.
    /// </summary>
    public void Finish(ICollection<Event> events)
    {
        var rightAnswers = GetGivenAnswers().Count(e => e.IsCorrect);
        MistakesCount = QuestionsCount - rightAnswers;
        IsPassed = MistakesCount <= MaxErrors;
        FinishTime = DateTime.Now;

        events.Add(Event.Create(EventType.FinishAttempt, new
        {
            Timestamp = FinishTime,
            AttemptId = Id,
            EmployeeId,
            CalvanexNodeName,
            MistakesCount,
            IsPassed
        }));
    }

    public Event ToAddEvent(ICollection<CourseQuestion> questions)
        => Event.Create(EventType.AddAttempt, new
        {
            Id,
            CreatedBy,
            EmployeeId,
            MaterialId,
            MaterialCode,
            MaterialName,
            MaterialFilepath,
            KnowledgeAreaName,
            CalvanexNodeName,
            ResponsibleForExam,
            AttemptType,
            TicketNumber,
            QuestionsCount,
            MaxErrors,
            NavigationAllowed,
            ShuffleAnswers,
            TimeLimitType,
            TimeLimit,
            Questions = questions
        });

    public Event ToFinalizeProfileEvent()
        => Event.Create(EventType.FinalizeProfile, new
        {
            Timestamp = DateTime.Now,
            AttemptId = Id,
            EmployeeId,
            CalvanexNodeName
        });

    private ICollection<Question> GetQuestions()
        => JsonConvert.DeserializeObject<List<Question>>(MinimalisticTicketQuestionsDump);

    private void SetGivenAnswers(ICollection<GivenAnswer> givenAnswers)
    {
        GivenAnswers = JsonConvert.SerializeObject(givenAnswers);
        MistakesCount = givenAnswers.Count(e => !e.IsCorrect);
    }

    /// <summary>
    /// One or several choices: exactly the right ids. An order: the ids in the ticket's order.
    /// Matched pairs: exactly the pairs of the ticket. A written text: each text is one of the
    /// right ones, case and outer spaces aside.
    /// </summary>
    private static bool IsCorrect(Question question, GivenAnswer answer)
    {
        switch (question.AnswerType)
        {
            case CourseAnswerType.Single:
            case CourseAnswerType.Multiple:
                return question.Answers.Where(a => a.IsCorrect).Select(a => a.Id).ToHashSet()
                    .SetEquals(answer.Ids);
            case CourseAnswerType.Sorted:
                return question.Answers.Select(a => a.Id).SequenceEqual(answer.Ids);
            case CourseAnswerType.Matched:
                return answer.Contents.Length == question.Answers.Count
                       && question.Answers.Select(a => a.Text).ToHashSet().SetEquals(answer.Contents);
            case CourseAnswerType.HandWritten:
                var right = question.Answers.Where(a => a.IsCorrect)
                    .Select(a => a.Text?.Trim())
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);
                return answer.Contents.Length > 0 && answer.Contents.All(c => right.Contains(c.Trim()));
            default:
                return false;
        }
    }
}
