using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace Calvanex.Sub.Tests;

/// <summary>
/// Each job of the service over HTTP, as its Program wires it. Without rsa.pub and Calvanex.edi
/// the course updates end where the code needs them.
/// </summary>
public class SubJobsTests : IClassFixture<SubService>
{
    private readonly SubService _service;

    public SubJobsTests(SubService service)
    {
        _service = service;
    }

    [Fact]
    public async Task Watchdog_answers()
    {
        var response = await _service.Client.GetAsync("/!/watchdog");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    [Fact]
    public async Task Catalog_update_via_internet_saves_the_catalogue_and_the_producer_sends_its_event()
    {
        var result = await PostAsync("api/catalog/update-via-internet");
        Assert.True(result.GetProperty("Success").GetBoolean(), result.ToString());

        var file = Assert.Single(Directory.GetFiles(_service.DownloadsDirectory, "catalog-*.json"));
        Assert.Equal(SubService.Catalog, File.ReadAllText(file));

        var content = $"19event-type-separator{{\"FileName\":\"{Path.GetFileName(file)}\"}}";
        await SubService.WaitForAsync(() => (long)SubService.Scalar(
            "select count(*) from \"CalvanexEventStore\".events where journal = 'calvanex-sub-journal' and content = @c", ("c", content)) == 1);
        await SubService.WaitForAsync(() => (long)SubService.Scalar("select count(*) from olimpsub.\"Events\"") == 0);
    }

    [Fact]
    public async Task Make_update_request_needs_the_public_key()
    {
        var result = await PostAsync("api/courses/make-update-request", new { ClientId = "0aff", Courses = new[] { "PSB101.ecp" } });

        Assert.False(result.GetProperty("Success").GetBoolean());
        Assert.Equal(-1, result.GetProperty("ErrorCode").GetInt32());
        Assert.Contains("rsa.pub", result.GetProperty("ErrorDescription").GetString());
    }

    [Fact]
    public async Task Update_via_internet_is_queued_once_and_fails_after_repeated_errors_with_the_last_code()
    {
        var seed = Guid.NewGuid();
        var start = await PostAsync("api/courses/start-update-via-internet", new { ClientId = "0aff", Courses = new[] { "PSB101.ecp", "PSB101.ecp" }, Seed = seed.ToString() });
        Assert.True(start.GetProperty("Success").GetBoolean(), start.ToString());

        var again = await PostAsync("api/courses/start-update-via-internet", new { ClientId = "0aff", Courses = new[] { "PSB102.ecp" }, Seed = Guid.NewGuid().ToString() });
        Assert.Equal(4, again.GetProperty("ErrorCode").GetInt32());

        var launched = await PostAsync("api/courses/check-launched-operations");
        Assert.Equal(seed.ToString(), launched.GetProperty("seed").GetString());
        Assert.False(launched.GetProperty("offline").GetBoolean());

        // The starter cannot read rsa.pub: after 31 errors in a row the item fails with code -1.
        var done = await WaitUntilFinishedAsync();
        Assert.False(done.GetProperty("success").GetBoolean());
        Assert.Equal(-1, done.GetProperty("error").GetInt32());
    }

    [Fact]
    public async Task Cancel_fails_the_running_update_with_the_cancel_code()
    {
        // An update waiting for the legacy program: the queue loop runs without errors until the
        // cancel.
        var waiting = InsertUpdatedItem();
        await Task.Delay(300);
        Assert.Equal(7, Status(waiting));

        var cancel = await PostAsync("api/courses/cancel");
        Assert.True(cancel.GetProperty("Success").GetBoolean());

        await SubService.WaitForAsync(() => Status(waiting) == 9);
        Assert.Equal(11, (int)SubService.Scalar("select \"Error\" from olimpsub.\"CoursesUpdateQueueItems\" where \"Id\" = @id", ("id", waiting)));
    }

    [Fact]
    public async Task Update_via_zip_archive_unpacks_the_archive_then_stops_without_distribution_info()
    {
        Directory.CreateDirectory(_service.DownloadsDirectory);
        var zip = Path.Combine(_service.DownloadsDirectory, "update.zip");
        CourseArchive.Write(zip, "0aff", "salt");

        var start = await PostAsync("api/courses/start-update-via-zip-archive",
            new { ClientId = "0aff", ZipPasswordSalt = "salt", ZipFilePath = "./Downloads/update.zip", Seed = Guid.NewGuid().ToString() });
        Assert.True(start.GetProperty("Success").GetBoolean(), start.ToString());

        var launched = await PostAsync("api/courses/check-launched-operations");
        Assert.True(launched.GetProperty("offline").GetBoolean());
        Assert.Equal(CourseArchive.Courses, launched.GetProperty("courses").EnumerateArray().Select(c => c.GetString()));

        // Unzipped (the password matched), then course generation needs the distribution id.
        await SubService.WaitForAsync(() => Status() == 3, pollMilliseconds: 10);
        var done = await WaitUntilFinishedAsync();
        Assert.False(done.GetProperty("success").GetBoolean());
        Assert.Equal(-1, done.GetProperty("error").GetInt32());
        Assert.False(File.Exists(zip));
    }

    [Fact]
    public async Task Upload_of_a_zip_archive_needs_the_distribution_info_and_removes_the_upload()
    {
        var path = Path.Combine(_service.WorkingDirectory, "upload.zip");
        CourseArchive.Write(path, "0aff", "0aff");
        using var form = new MultipartFormDataContent
        {
            { new ByteArrayContent(File.ReadAllBytes(path)), "file", "upload.zip" },
            { new StringContent(Guid.NewGuid().ToString()), "Seed" }
        };

        var response = await _service.Client.PostAsync("api/courses/upload-and-start-update-via-zip-archive", form);
        var result = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;

        Assert.False(result.GetProperty("Success").GetBoolean());
        Assert.Equal(-1, result.GetProperty("ErrorCode").GetInt32());
        Assert.Empty(Directory.Exists(_service.DownloadsDirectory) ? Directory.GetFiles(_service.DownloadsDirectory, "*.zip") : Array.Empty<string>());
    }

    [Fact]
    public async Task Bad_update_requests_are_refused_with_their_codes_and_nothing_is_queued()
    {
        var count = QueueCount();
        Directory.CreateDirectory(_service.DownloadsDirectory);
        File.WriteAllText(Path.Combine(_service.DownloadsDirectory, "broken.zip"), "not a zip");

        async Task<int> CodeAsync(string job, object body) => (await PostAsync(job, body)).GetProperty("ErrorCode").GetInt32();

        Assert.Equal(3, await CodeAsync("api/courses/start-update-via-internet", new { Courses = new[] { "PSB101.ecp" }, Seed = Guid.NewGuid().ToString() }));
        Assert.Equal(3, await CodeAsync("api/courses/start-update-via-internet", new { ClientId = "0aff", Courses = Array.Empty<string>(), Seed = Guid.NewGuid().ToString() }));
        Assert.Equal(3, await CodeAsync("api/courses/start-update-via-internet", new { ClientId = "0aff", Courses = new[] { "PSB101.ecp" }, Seed = Guid.Empty.ToString() }));
        Assert.Equal(3, await CodeAsync("api/courses/start-update-via-zip-archive",
            new { ClientId = "0aff", ZipPasswordSalt = "salt", ZipFilePath = "./appsettings.json", Seed = Guid.NewGuid().ToString() }));
        Assert.Equal(3, await CodeAsync("api/courses/start-update-via-zip-archive",
            new { ClientId = "0aff", ZipPasswordSalt = "salt", ZipFilePath = "./Downloads/../../x.zip", Seed = Guid.NewGuid().ToString() }));
        Assert.Equal(8, await CodeAsync("api/courses/start-update-via-zip-archive",
            new { ClientId = "0aff", ZipPasswordSalt = "salt", ZipFilePath = "./Downloads/broken.zip", Seed = Guid.NewGuid().ToString() }));

        Assert.Equal(count, QueueCount());
    }

    [Fact]
    public async Task Consumed_events_finish_the_running_update_change_the_proxy_and_failures_are_kept()
    {
        var finished = InsertUpdatedItem();
        AddMonolithEvent("20event-type-separator{}");
        await SubService.WaitForAsync(() => Status(finished) == 8);

        var failed = InsertUpdatedItem();
        AddMonolithEvent("21event-type-separator7");
        await SubService.WaitForAsync(() => Status(failed) == 9);
        Assert.Equal(7, (int)SubService.Scalar("select \"Error\" from olimpsub.\"CoursesUpdateQueueItems\" where \"Id\" = @id", ("id", failed)));

        // A new proxy setting is written to the settings file, and a restart is asked for.
        AddMonolithEvent("24event-type-separator{\"ProxyAddress\":\"http://127.0.0.1:3128\",\"BypassProxyOnLocal\":true}");
        var settings = Path.Combine(_service.WorkingDirectory, "appsettings.json");
        await SubService.WaitForAsync(() => File.ReadAllText(settings).Contains("\"ProxyAddress\": \"http://127.0.0.1:3128\""));
        await SubService.WaitForAsync(() => (long)SubService.Scalar(
            "select count(*) from \"CalvanexEventStore\".events where journal = 'calvanex-sub-journal' and content like '25event-type-separator%'") == 1);

        AddMonolithEvent("24event-type-separator{");
        await SubService.WaitForAsync(() => (long)SubService.Scalar(
            "select count(*) from olimpsub.\"UnhandledEvents\" where \"Content\" = '24event-type-separator{'") == 1);
    }

    /// <summary>
    /// A queue item waiting for the legacy program's answer, numbered below the service's own
    /// items so that it never counts as the launched operation.
    /// </summary>
    private static Guid InsertUpdatedItem()
    {
        var id = Guid.NewGuid();
        SubService.Scalar("""
            insert into olimpsub."CoursesUpdateQueueItems" ("Id", "Timestamp", "Status", "Seed", "Seq", "Request")
            values (@id, now(), 7, @id, (select least(min("Seq"), 0) - 1 from olimpsub."CoursesUpdateQueueItems"), 'r')
            """, ("id", id));
        return id;
    }

    private static void AddMonolithEvent(string content)
        => SubService.Scalar("insert into \"CalvanexEventStore\".events (createdby, content, journal) values (now(), @c, 'calvanex-enterprise-monolit-app-journal')",
            ("c", content));

    private static int Status(Guid? id = null)
        => (int)SubService.Scalar(id == null
            ? "select \"Status\" from olimpsub.\"CoursesUpdateQueueItems\" order by \"Seq\" desc limit 1"
            : "select \"Status\" from olimpsub.\"CoursesUpdateQueueItems\" where \"Id\" = @id", ("id", (object)id ?? DBNull.Value));

    private static long QueueCount() => (long)SubService.Scalar("select count(*) from olimpsub.\"CoursesUpdateQueueItems\"");


    private async Task<JsonElement> WaitUntilFinishedAsync()
    {
        JsonElement launched = default;
        await SubService.WaitForAsync(() =>
        {
            launched = PostAsync("api/courses/check-launched-operations").Result;
            return !launched.GetProperty("inProgress").GetBoolean();
        });
        return launched;
    }

    private async Task<JsonElement> PostAsync(string path, object body = null)
    {
        var response = body == null
            ? await _service.Client.PostAsync(path, null)
            : await _service.Client.PostAsJsonAsync(path, body);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }
}
