/*
 * Drives the exam service's LMS endpoints, the question image route and the watchdog over HTTP
 * through the shared ExamService fixture. It checks the JSONP-wrapped bodies, the cookies and the
 * rows the calls leave in the database. Most tests first get an employee id from the authorize
 * endpoint through AuthorizeAsync, which cuts the id out of the JSONP body, and later calls pass
 * that id as a query parameter. All classes in ExamServiceCollection share one started service and
 * one database, so asserts look rows up by fresh Guids, except the counts expected to be zero.
 */
using System.Net;
using System.Text;
using Calvanex.Exam.Dal.Ef.LocalDb;
using Calvanex.Exam.Domain.Entities;
using Xunit;

namespace Calvanex.Exam.Tests;

/// <summary>
/// The jobs of api/lmsintegration, questionimages and the watchdog, over HTTP on the started service.
/// </summary>
[Collection(ExamServiceCollection.Name)]
public class LmsIntegrationTests
{
    private const string Api = "/api/lmsintegration/";
    /// <summary>
    /// The started service shared by the collection; it supplies Client and GetStringAsync.
    /// </summary>
    private readonly ExamService _service;

    public LmsIntegrationTests(ExamService service)
    {
        _service = service;
    }

    [Fact]
    public async Task Watchdog_AnswersAndHandsOutAWorkplaceToken()
    {
        // The first request carries no cookie, so the service has to issue one.
        var response = await _service.Client.GetAsync("/!/watchdog");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var cookie = Assert.Single(response.Headers.GetValues("Set-Cookie"));
        Assert.StartsWith("WorkplaceToken=", cookie);
        // The value between "WorkplaceToken=" and the first ';' must parse as a Guid. For example,
        // "WorkplaceToken=<guid>; path=/" leaves "<guid>".
        Assert.True(Guid.TryParse(cookie.Split(';')[0]["WorkplaceToken=".Length..], out _));

        // A request that already sends a WorkplaceToken cookie must get no Set-Cookie back, so a
        // token is issued only when none is sent.
        var again = new HttpRequestMessage(HttpMethod.Get, "/!/watchdog");
        again.Headers.Add("Cookie", "WorkplaceToken=" + Guid.NewGuid());
        Assert.False((await _service.Client.SendAsync(again)).Headers.Contains("Set-Cookie"));
    }

    [Fact]
    public async Task LmsContext_ReadsTheMappingsOfTheNodeAsked()
    {
        // Both calls ask for the same data for different nodes, so the different Login values show
        // that the mapping is looked up per node.
        var calvanex = await _service.GetStringAsync(Api + "lms-context?callback=cb&node=Calvanex");
        var node2 = await _service.GetStringAsync(Api + "lms-context?callback=cb&node=Node2");

        Assert.StartsWith("cb({\"Login\":\"login-of-calvanex\"", calvanex);
        Assert.StartsWith("cb({\"Login\":\"login-of-node2\"", node2);
    }

    [Fact]
    public async Task Authorize_KeepsOneEmployeePerWorkplaceAndJournalsIt()
    {
        var token = Guid.NewGuid();
        // The query has no email and no token; each call below adds its own.
        var query = Api + "authorize?callback=cb&profileId=7&login=petrov&fullName=Petrov&calvanexNodeName=Calvanex";
        // The first call passes the workplace token as a URL parameter.
        var first = await _service.GetStringAsync(query + "&email=a@b&workPlaceToken=" + token);

        // The second call passes the same token as a cookie with a different email, so both ways
        // of giving the token are covered.
        var request = new HttpRequestMessage(HttpMethod.Get, query + "&email=c@d");
        request.Headers.Add("Cookie", "WorkplaceToken=" + token);
        var second = await (await _service.Client.SendAsync(request)).Content.ReadAsStringAsync();

        // Identical bodies mean the same employee id came back, so one token maps to one employee.
        Assert.Equal(first, second);
        // The body has the form cb({"employeeId":"<guid>"}); so cutting off the prefix and the
        // last four characters, "});, leaves the Guid.
        var employeeId = Guid.Parse(first["cb({\"employeeId\":\"".Length..^4]);
        // The stored email is the second call's, so the repeat call updated the existing row
        // instead of adding a new one.
        Assert.Equal("c@d", ExamService.Scalar("""SELECT "Email" FROM olimpexam."Employees" WHERE "Id" = @id""", ("id", employeeId)));

        // The producer moves both events (added, then updated) to the exam journal and empties the
        // local queue.
        await ExamService.WaitForAsync(() => (long)ExamService.Scalar(
            """SELECT count(*) FROM "CalvanexEventStore".events WHERE journal = 'calvanex-exam-journal' AND content LIKE @id""",
            ("id", "%" + employeeId + "%")) == 2);
        // The 31 characters are "AddEmployee" (11) plus "event-type-separator" (20). The lowest
        // event id for this employee must therefore be the add event, before the update event.
        Assert.Equal("AddEmployeeevent-type-separator", ExamService.Scalar(
            """SELECT left(content, 31) FROM "CalvanexEventStore".events WHERE content LIKE @id ORDER BY id LIMIT 1""",
            ("id", "%" + employeeId + "%")));
        // This counts the whole Events table, so the wait ends only when every queued event has
        // been moved, including events from other tests.
        await ExamService.WaitForAsync(() => (long)ExamService.Scalar("""SELECT count(*) FROM olimpexam."Events" """) == 0);
    }

    [Fact]
    public async Task Authorize_WithoutWorkplaceToken_IsRefused()
    {
        // The query has no workPlaceToken and the request sends no cookie, so no token is
        // available.
        var query = Api + "authorize?profileId=7&fullName=Nobody&calvanexNodeName=Calvanex";

        // With a callback, the error comes back as an HTML div wrapped in the callback.
        var jsonp = await _service.GetStringAsync(query + "&callback=cb");
        // Without a callback, the plain message comes back with status 500.
        var plain = await _service.GetStringAsync(query, HttpStatusCode.InternalServerError);

        Assert.StartsWith("cb(\"<div id=\\\"calvanex-error\\\"", jsonp);
        Assert.Contains("Param [WorkPlaceToken] must be presented", jsonp);
        Assert.Equal("Param [WorkPlaceToken] must be presented either as request cookie or as url param.", plain);
    }

    [Fact]
    public async Task CoursesAndExam_StayBehindTheDistributionInfo()
    {
        // AuthorizeAsync uses a fresh token, so each login gets its own employee.
        var employeeId = await AuthorizeAsync("sidorov");

        var courses = await _service.GetStringAsync(Api + $"get-courses?callback=cb&profileId=7&nodeName=Calvanex&nodeId={ExamService.NodeId}&employeeId={employeeId}&attemptType=1");
        var exam = await _service.GetStringAsync(Api + $"enter-exam?callback=cb&employeeId={employeeId}&materialId={ExamService.MaterialId}&calvanexNodeId={ExamService.NodeId}&filename=course.ecp&courseCode=C&courseName=C&calvanexNodeName=Calvanex&attemptType=1");

        // The course package is there, but without Calvanex.edi (no distribution info) it is not
        // opened: the code fails on the missing info and no attempt is made.
        Assert.StartsWith("cb(\"<div id=\\\"calvanex-error\\\"", courses);
        Assert.StartsWith("cb(\"<div id=\\\"calvanex-error\\\"", exam);
        Assert.Contains("Object reference not set to an instance of an object.", exam);
        // The count covers the whole Attempts table, so it holds only while nothing in the shared
        // database has left an attempt.
        Assert.Equal(0L, ExamService.Scalar("""SELECT count(*) FROM olimpexam."Attempts" """));
    }

    [Fact]
    public async Task EnterExam_WithAnUnknownCourse_IsRefused()
    {
        var employeeId = await AuthorizeAsync("volkov");

        // A random material id and a file name that no package has.
        var exam = await _service.GetStringAsync(Api + $"enter-exam?callback=cb&employeeId={employeeId}&materialId={Guid.NewGuid()}&calvanexNodeId={ExamService.NodeId}&filename=unknown.ecp&courseCode=U&courseName=U&calvanexNodeName=Calvanex&attemptType=1");

        // The file name appears HTML-encoded (&quot;) because the error is rendered as HTML.
        Assert.Contains("Курс с именем &quot;unknown.ecp&quot; не существует.", exam);
    }

    [Fact]
    public async Task ExamCoursesList_IsRefusedWithoutActivation()
    {
        var employeeId = await AuthorizeAsync("kuznetsov");

        var body = await _service.GetStringAsync(Api + $"get-html-exam-courses-list?callback=cb&nodeName=Calvanex&employeeId={employeeId}&profileId=7");

        Assert.Contains("Ошибка системы: Активация не выполнена", body);
    }

    [Fact]
    public async Task AnswerAndResult_OfAnUnknownAttempt_AreRefused()
    {
        // No attempt has this fresh Guid, so both endpoints take their not-found path.
        var attemptId = Guid.NewGuid();

        var answer = await _service.GetStringAsync(Api + $"answer?callback=cb&profileId=7&attemptId={attemptId}&questionId={Guid.NewGuid()}&answerType=0&haveToFinish=false&ids=1");
        var result = await _service.GetStringAsync(Api + $"exam-result?callback=cb&attemptId={attemptId}");

        Assert.Contains($"Attempt [{attemptId}] does not exist.", answer);
        Assert.Contains($"Attempt [{attemptId}] does not exist.", result);
    }

    [Fact]
    public async Task ChangeActivityAndQuitExam_HoldAndReleaseTheEmployee()
    {
        var employeeId = await AuthorizeAsync("smirnov");

        // change-activity takes a JSON body with Login and Action, not query parameters, and
        // answers plain JSON rather than JSONP.
        var acquire = await _service.Client.PostAsync(Api + "change-activity",
            new StringContent("{\"Login\":\"smirnov\",\"Action\":\"Acquire\"}", Encoding.UTF8, "application/json"));
        var quit = await _service.GetStringAsync(Api + $"get-html-quit-exam?callback=cb&employeeId={employeeId}");
        var release = await _service.Client.PostAsync(Api + "change-activity",
            new StringContent("{\"Login\":\"smirnov\",\"Action\":\"Release\"}", Encoding.UTF8, "application/json"));

        Assert.Equal("{\"result\":true}", await acquire.Content.ReadAsStringAsync());
        // The exact body is an empty div whose trailing newline is escaped as \n inside the
        // JavaScript string.
        Assert.Equal("cb(\"<div id=\\\"calvanex-quitExam\\\" class=\\\"calvanex-quitExam\\\"></div>\\n\");", quit);
        Assert.Equal("{\"result\":true}", await release.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task QuestionImage_IsServedAsSaved()
    {
        var questionId = Guid.NewGuid();
        // The bytes are stored Base64-encoded in Data, and the endpoint must return them decoded,
        // byte for byte.
        var png = new byte[] { 0x89, 0x50, 0x4e, 0x47, 1, 2, 3 };
        // The context is disposed before the HTTP request, so the served image can only come from
        // what the repository saved.
        await using (var context = new CalvanexExamLocalDbContext(ExamService.Options<CalvanexExamLocalDbContext>()))
        {
            await new QuestionImagesRepository(context).SaveQuestionImagesifNeededAsync(new[]
            {
                new QuestionImage { QuestionId = questionId, Version = 3, Name = "pic.png", Mime = "image/png", Data = Convert.ToBase64String(png) }
            });
        }

        // The route is /questionimages/{questionId}/{version}/{name}. Asking for version 4 when
        // only version 3 was saved misses.
        var response = await _service.Client.GetAsync($"/questionimages/{questionId}/3/pic.png");
        var missing = await _service.Client.GetAsync($"/questionimages/{questionId}/4/pic.png");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("image/png", response.Content.Headers.ContentType!.MediaType);
        Assert.Equal(png, await response.Content.ReadAsByteArrayAsync());
        // The test expects a missing image to answer 500.
        Assert.Equal(HttpStatusCode.InternalServerError, missing.StatusCode);
    }

    /// <summary>
    /// Uses a fresh workplace token on every call, so each login gets a new employee. The id is cut
    /// out of the body the same way as in the authorize test.
    /// </summary>
    private async Task<Guid> AuthorizeAsync(string login)
    {
        var body = await _service.GetStringAsync(Api + $"authorize?callback=cb&profileId=7&login={login}&fullName={login}&calvanexNodeName=Calvanex&workPlaceToken={Guid.NewGuid()}");
        return Guid.Parse(body["cb({\"employeeId\":\"".Length..^4]);
    }
}
