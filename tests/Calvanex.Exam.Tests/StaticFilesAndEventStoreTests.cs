/*
 * Covers the staticfiles endpoints, which wrap HTML, script or JSON in the JSONP callback, and the
 * background event-store consumer. AppendToMonolithJournal writes raw rows into
 * CalvanexEventStore.events, with content built as the type, "event-type-separator", then the
 * payload. The consumer applies these events some time later, so the tests poll with
 * ExamService.WaitForAsync instead of asserting at once. A payload the consumer cannot handle is
 * expected to land in UnhandledEvents while the consumer's offset still moves past it.
 */
using System.Net;
using Calvanex.Exam.Dal.Ef.LocalDb;
using Calvanex.Exam.Domain.Entities;
using Xunit;

namespace Calvanex.Exam.Tests;

/// <summary>
/// The api/staticfiles jobs, and the event-store consumer as Startup runs it: events of the
/// monolith's journal change the service's state.
/// </summary>
[Collection(ExamServiceCollection.Name)]
public class StaticFilesAndEventStoreTests
{
    private const string Api = "/api/staticfiles/";
    /// <summary>
    /// This journal name must be the one the consumer reads; events written to any other journal
    /// would never be applied.
    /// </summary>
    private const string MonolithJournal = "calvanex-enterprise-monolit-app-journal";
    private readonly ExamService _service;

    public StaticFilesAndEventStoreTests(ExamService service)
    {
        _service = service;
    }

    [Fact]
    public async Task StaticFiles_WrapTheContentInTheCallback()
    {
        var css = await _service.GetStringAsync(Api + "get-css-links?callback=cb");
        var js = await _service.GetStringAsync(Api + "get-js-links?callback=cb");
        var player = await _service.GetStringAsync(Api + "get-js-angular-questions-player?callback=cb");
        var splash = await _service.GetStringAsync(Api + "get-html-splash-screen?callback=cb");
        var locale = await _service.GetStringAsync(Api + "get-js-locale-json?callback=cb&locale=en-US");
        // This call has no callback, so its HTML is asserted raw, with unescaped quotes.
        var print = await _service.GetStringAsync(Api + "get-html-print-exam-result");

        // Links are absolute, built from the service's base address.
        Assert.StartsWith("cb(\"<link rel=\\\"shortcut icon\\\" href=\\\"" + _service.BaseAddress + "Content/images/favicon.ico", css);
        Assert.Contains("Content/css/calvanex.css?v=", css);
        // Splitting on the inline script tag gives one more piece than there are tags: 16 tags
        // give 17 pieces, and 17 - 2 = 15.
        Assert.Equal(15, js.Split("<script type=\\\"text/javascript\\\">").Length - 2);
        Assert.Contains("jquery-3.6.0.min.js", js);
        Assert.Contains("Calvanex.QuestionsPlayerService.js", player);
        Assert.StartsWith("cb(\"<script id=\\\"ru-locale-resource\\\"", splash);
        Assert.Contains("data-banner=\\\"\\\"", splash);
        // The en-US locale gives an empty JSON object inside the script tag.
        Assert.Equal("cb(\"<script id=\\\"locale\\\" type=\\\"application/json\\\">{}\\n</script>\");", locale);
        Assert.Contains("data-api-prefix=\"\"", print);
    }

    [Fact]
    public async Task StaticFiles_WithoutAValidCallback_AnswerAnError()
    {
        var missing = await _service.GetStringAsync(Api + "get-html-close-window", HttpStatusCode.InternalServerError);
        // A callback that is not a plain name gets the same 500 answer as a missing one.
        var script = await _service.GetStringAsync(Api + "get-html-close-window?callback=alert(1)", HttpStatusCode.InternalServerError);

        Assert.Equal("Invalid JSONP callback name. (Parameter 'jsonpCallback')", missing);
        Assert.Equal(missing, script);
    }

    [Fact]
    public async Task Consumer_AppliesTheNodeCssStyleOfTheMonolith()
    {
        var startCss = await _service.GetStringAsync(Api + "get-css-links?callback=cb");
        // Before the event, the fixture's node CSS is served and the exam button is not hidden.
        Assert.Contains(ExamService.NodeCss, startCss);
        Assert.DoesNotContain("#exam-link {display:none;}", startCss);

        // HideExamButton true is expected to add the "#exam-link {display:none;}" rule.
        AppendToMonolithJournal("ChangeDefaultNodeCSSStyleEvent",
            "{\"Timestamp\":\"2026-01-01T00:00:00\",\"LmsCss\":\"h1{color:blue}\",\"HideExamButton\":true,\"HidePrepareButton\":false}");

        string css = null;
        await ExamService.WaitForAsync(() =>
        {
            // WaitForAsync takes a synchronous predicate, so the call blocks on .Result. The last
            // body read stays in css for the asserts below.
            css = _service.GetStringAsync(Api + "get-css-links?callback=cb").Result;
            return css.Contains("h1{color:blue}");
        });
        Assert.Contains("#exam-link {display:none;}", css);
        // The new LmsCss replaces the node's earlier CSS rather than being appended to it.
        Assert.DoesNotContain(ExamService.NodeCss, css);
    }

    [Fact]
    public async Task Consumer_RemovesAttemptsAndKeepsWhatItCanNotReduce()
    {
        var attemptId = Guid.NewGuid();
        await using (var context = new CalvanexExamLocalDbContext(ExamService.Options<CalvanexExamLocalDbContext>()))
        {
            var employee = new Employee { Id = Guid.NewGuid(), CreatedBy = DateTime.Now, FullName = "E", CalvanexNodeName = "Calvanex", WorkPlaceToken = Guid.NewGuid() };
            // The employee is saved first because the attempt refers to its id.
            await new Repository<Employee, Guid>(context).AddAsync(employee);
            await new Repository<Attempt, Guid>(context).AddAsync(new Attempt
            {
                Id = attemptId,
                CreatedBy = DateTime.Now,
                EmployeeId = employee.Id,
                MaterialId = ExamService.MaterialId,
                MaterialName = "C",
                MaterialFilepath = "course.ecp",
                CalvanexNodeName = "Calvanex",
                MinimalisticTicketQuestionsDump = "[]",
                TimeLimitType = Domain.ValueObjects.ExamTimeLimit.NoLimit,
                AttemptType = AttemptType.Exam,
                TicketQuestionsDump = new TicketQuestionsDump { CreatedBy = DateTime.Now, Questions = "[]" }
            });
        }

        AppendToMonolithJournal("RemoveAttempt", "{\"AttemptId\":\"" + attemptId + "\"}");
        // A second RemoveAttempt whose payload is not JSON, appended after the valid one.
        AppendToMonolithJournal("RemoveAttempt", "not json");

        await ExamService.WaitForAsync(() =>
            (long)ExamService.Scalar("""SELECT count(*) FROM olimpexam."Attempts" WHERE "Id" = @id""", ("id", attemptId)) == 0);
        // The bad event is kept, with its content, in UnhandledEvents.
        await ExamService.WaitForAsync(() =>
            (long)ExamService.Scalar("""SELECT count(*) FROM olimpexam."UnhandledEvents" WHERE "Content" LIKE '%not json'""") == 1);
        // The id of the last event in the monolith journal, which is the bad one just appended.
        var lastEvent = (int)ExamService.Scalar("""SELECT max(id) FROM "CalvanexEventStore".events WHERE journal = @j""", ("j", MonolithJournal));
        // The consumer's offset reaching that id shows it moved past the bad event instead of
        // stopping on it.
        await ExamService.WaitForAsync(() => (int)ExamService.Scalar(
            """SELECT max(value) FROM "CalvanexEventStore".offsets WHERE consumeridentity = 'calvanex-enterprise-exam-microservice-consumer'""") == lastEvent);
    }

    /// <summary>
    /// Content is the type, then "event-type-separator", then the payload, which is the same layout
    /// the exam journal shows for AddEmployee.
    /// </summary>
    private static void AppendToMonolithJournal(string type, string payload)
        => ExamService.Scalar(
            """INSERT INTO "CalvanexEventStore".events (createdby, content, journal) VALUES (now(), @content, @journal)""",
            ("content", type + "event-type-separator" + payload), ("journal", MonolithJournal));
}
