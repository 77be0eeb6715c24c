using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Entities.Exceptions;
using Calvanex.Exam.Domain.Implementations;
using Calvanex.Exam.Domain.ValueObjects;
using Newtonsoft.Json;
using Xunit;

namespace Calvanex.Exam.Tests;

/// <summary>
/// The answer rules of an attempt, on a ticket as AttemptFactory dumps it (questions with their
/// answers and the right ones).
/// </summary>
public class AttemptRulesTests
{
    private static readonly Question Single = Make(CourseAnswerType.Single, (1, "3", false), (2, "4", true));
    private static readonly Question Multiple = Make(CourseAnswerType.Multiple, (1, "2", true), (2, "3", false), (3, "4", true));
    private static readonly Question Sorted = Make(CourseAnswerType.Sorted, (1, "a", true), (2, "b", true), (3, "c", true));
    private static readonly Question Matched = Make(CourseAnswerType.Matched, (1, "a*###*1", true), (2, "b*###*2", true));
    private static readonly Question Written = Make(CourseAnswerType.HandWritten, (1, "Newton", true));

    public static TheoryData<Question, int[], string[], bool> Answers => new()
    {
        { Single, new[] { 2 }, null, true },
        { Single, new[] { 1 }, null, false },
        { Multiple, new[] { 3, 1 }, null, true },
        { Multiple, new[] { 1 }, null, false },
        { Sorted, new[] { 1, 2, 3 }, null, true },
        { Sorted, new[] { 2, 1, 3 }, null, false },
        { Matched, null, new[] { "b*###*2", "a*###*1" }, true },
        { Matched, null, new[] { "a*###*2", "b*###*1" }, false },
        { Written, null, new[] { " newton " }, true },
        { Written, null, new[] { "Leibniz" }, false },
    };

    [Theory]
    [MemberData(nameof(Answers))]
    public void Accept_ChecksTheAnswerAgainstTheTicket(Question question, int[] ids, string[] contents, bool isCorrect)
    {
        var attempt = MakeAttempt(maxErrors: 5, question, Single);
        var events = new List<Event>();

        attempt.Accept(new GivenAnswer { QuestionId = question.Id, Ids = ids, Contents = contents }, events, false);

        var given = Assert.Single(attempt.GetGivenAnswers());
        Assert.Equal(isCorrect, given.IsCorrect);
        Assert.Equal(isCorrect ? 0 : 1, attempt.MistakesCount);
        Assert.StartsWith("AcceptAnswerevent-type-separator", Assert.Single(events).Content);
    }

    [Fact]
    public void Accept_OfTheLastQuestion_FinishesAndPassesWithinMaxErrors()
    {
        var attempt = MakeAttempt(maxErrors: 1, Single, Multiple);
        var events = new List<Event>();

        attempt.Accept(Answer(Single, 1), events, false);
        Assert.False(attempt.IsFinished());
        attempt.Accept(Answer(Multiple, 1, 3), events, false);

        Assert.True(attempt.IsFinished());
        Assert.True(attempt.IsPassed);
        Assert.Equal(1, attempt.MistakesCount);
        Assert.StartsWith("FinishAttemptevent-type-separator", events.Last().Content);
    }

    [Fact]
    public void Accept_FinishesAFailedAttemptOnceMistakesPassMaxErrors_ButNotAQuestionnaire()
    {
        var attempt = MakeAttempt(maxErrors: 0, Single, Multiple);
        var questionnaire = MakeAttempt(maxErrors: 0, Single, Multiple);

        attempt.Accept(Answer(Single, 1), new List<Event>(), false);
        questionnaire.Accept(Answer(Single, 1), new List<Event>(), true);

        Assert.True(attempt.IsFinished());
        Assert.False(attempt.IsPassed);
        Assert.Equal(2, attempt.MistakesCount);
        Assert.False(questionnaire.IsFinished());
        Assert.Equal(0, questionnaire.MistakesCount);
    }

    [Fact]
    public void Accept_ChangesAnAnswerOnlyWhenNavigationIsAllowed()
    {
        var locked = MakeAttempt(maxErrors: 5, Single, Multiple);
        var open = MakeAttempt(maxErrors: 5, Single, Multiple);
        open.NavigationAllowed = true;

        locked.Accept(Answer(Single, 1), new List<Event>(), false);
        open.Accept(Answer(Single, 1), new List<Event>(), false);
        open.Accept(Answer(Single, 2), new List<Event>(), false);

        Assert.Throws<NavigationNotAllowedException>(() => locked.Accept(Answer(Single, 2), new List<Event>(), false));
        Assert.True(Assert.Single(open.GetGivenAnswers()).IsCorrect);
        Assert.Equal(0, open.MistakesCount);
    }

    [Fact]
    public void Accept_OnAFinishedAttempt_IsRefused()
    {
        var attempt = MakeAttempt(maxErrors: 5, Single, Multiple);
        attempt.Finish(new List<Event>());

        Assert.Throws<AttemptAlreadyFinishedException>(() => attempt.Accept(Answer(Single, 2), new List<Event>(), false));
        Assert.Equal(2, attempt.MistakesCount);
    }

    [Fact]
    public void PassQuestion_OnceTheCommonTimeIsOver_PassesTheUnansweredQuestions()
    {
        var attempt = MakeAttempt(maxErrors: 5, Single, Multiple);
        attempt.TimeLimitType = ExamTimeLimit.CommonTimeLimit;
        attempt.TimeLimit = 10;
        attempt.Accept(Answer(Single, 2), new List<Event>(), false);

        var (_, inTime) = attempt.PassQuestion(attempt.CreatedBy.AddMinutes(9));
        var (given, passed) = attempt.PassQuestion(attempt.CreatedBy.AddMinutes(10));

        Assert.Null(inTime);
        Assert.Equal(Multiple.Id, Assert.Single(passed).QuestionId);
        Assert.Equal(2, given.Count);
        Assert.Equal(1, attempt.MistakesCount);
        Assert.Equal(60, attempt.ComputeTimeLimit(attempt.CreatedBy.AddMinutes(9)));
    }

    [Fact]
    public void ComputeTimeLimit_ForEachQuestion_GrowsWithTheAnswers()
    {
        var attempt = MakeAttempt(maxErrors: 5, Single, Multiple);
        attempt.TimeLimitType = ExamTimeLimit.TimeForQuestion;
        attempt.TimeLimit = 1;
        var at = attempt.CreatedBy.AddSeconds(50);

        var before = attempt.ComputeTimeLimit(at);
        attempt.Accept(Answer(Single, 2), new List<Event>(), false);

        Assert.Equal(10, before);
        Assert.Equal(70, attempt.ComputeTimeLimit(at));
        attempt.TimeLimitType = ExamTimeLimit.NoLimit;
        Assert.Null(attempt.ComputeTimeLimit(at));
    }

    [Fact]
    public void SetCoursesStatuses_MarksAPassedCourseAndOneFailedToday()
    {
        var passed = new Course { Id = Guid.NewGuid() };
        var failed = new Course { Id = Guid.NewGuid() };
        var attempts = new[] { (passed, true), (failed, false) }.Select(e => new Attempt
        {
            MaterialId = e.Item1.Id, AttemptType = AttemptType.Exam, IsPassed = e.Item2,
            CreatedBy = DateTime.Now, FinishTime = DateTime.Now
        }).ToList();

        new CourseService(null, null).SetCoursesStatuses(attempts, new[] { passed, failed }, AttemptType.Exam, false);

        Assert.Equal((CourseStatus.NeedReschedule, CourseStatus.Awaiting), (passed.Status, failed.Status));
    }

    private static GivenAnswer Answer(Question question, params int[] ids)
        => new() { QuestionId = question.Id, Ids = ids };

    private static Attempt MakeAttempt(int maxErrors, params Question[] questions)
        => new()
        {
            Id = Guid.NewGuid(),
            CreatedBy = DateTime.Now,
            MaxErrors = maxErrors,
            QuestionsCount = questions.Length,
            TimeLimitType = ExamTimeLimit.NoLimit,
            MinimalisticTicketQuestionsDump = JsonConvert.SerializeObject(questions)
        };

    private static Question Make(CourseAnswerType type, params (int Id, string Text, bool IsCorrect)[] answers)
        => new()
        {
            Id = Guid.NewGuid(),
            AnswerType = type,
            Answers = answers.Select(a => new Answer { Id = a.Id, Text = a.Text, IsCorrect = a.IsCorrect }).ToList()
        };
}
