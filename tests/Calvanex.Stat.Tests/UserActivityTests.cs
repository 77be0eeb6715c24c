using System.Text.Json;
using Calvanex.Stat.Configuration;
using Calvanex.Stat.Dal.Ef;
using Calvanex.Stat.Dal.Ef.Repositories;
using Calvanex.Stat.Domain.Services.Implementations;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Calvanex.Stat.Tests;

/// <summary>
/// One service for the class, with aggregation every 200 ms and the heatmap strategy on. It first
/// tracks one employee's records and waits until the aggregation background service took them.
/// </summary>
public sealed class StatFixture : IDisposable
{
    public static readonly Guid NodeId = Guid.NewGuid();
    public static readonly Guid EmployeeId = Guid.NewGuid();
    public static readonly Guid MaterialId = Guid.NewGuid();

    public StatFixture()
    {
        StatService.RecreateDatabase();
        Service = new StatService(
            "AggregationDelayInMilliseconds=200",
            "AggregationEventDelayInMilliseconds=0",
            "IncludeDemoMouseMovementsHeatmapsBySourceAggregationStrategy=true",
            "AllowRemoveAggregatedRecords=false");

        // Docs page with a topic: 10:00-10:05 gives 5 min; 10:00-10:08 overlaps and adds 3 min.
        Track(Service, NodeId, 2, "2024-03-01 10:00:00", "2024-03-01 10:05:00", Payload(1, "Course v1", "Extinguishers", 1)).Wait();
        Track(Service, NodeId, 2, "2024-03-01 10:00:00", "2024-03-01 10:08:00", Payload(1, "Course v1", "Extinguishers", 1)).Wait();
        // Themes page of version 2: a new session of 90 min is capped at 30 min.
        Track(Service, NodeId, 1, "2024-03-01 12:00:00", "2024-03-01 13:30:00", Payload(2, "Course v2")).Wait();
        // Exam test result: 5 min of exam time, kept apart from preparation.
        Track(Service, NodeId, 10, "2024-03-01 14:00:00", "2024-03-01 14:05:00", Payload(2, "Course v2")).Wait();
        WaitAggregatedAsync(NodeId).Wait();
    }

    public StatService Service { get; }

    public static string Payload(int version, string name, string? topic = null, int topicNumber = 0) =>
        JsonSerializer.Serialize(new
        {
            EmployeeId, MaterialId, MaterialVersion = version, MaterialName = name,
            TopicName = topic, TopicNumber = topicNumber
        });

    public static async Task<JsonElement> Track(StatService service, Guid nodeId, int source, string start,
        string current, string? payload, string? extendedPayload = null) =>
        await service.PostAsync("api/useractivity/track", new
        {
            ClientId = "client", ClientVersion = "1.0", NodeId = nodeId, ClientStartTime = start,
            ClientCurrentTime = current, Provider = 1, Source = source, Payload = payload,
            ExtendedPayload = extendedPayload
        });

    public static Task WaitAggregatedAsync(Guid nodeId) =>
        StatService.WaitForAsync(() => Task.FromResult(StatService.Count(
            @"select count(*) from olimpstat.""UserActivityTrackRecords"" where ""NodeId"" = @node and not ""IsAggregated""",
            nodeId) == 0));

    public void Dispose() => Service.Dispose();
}

public class UserActivityTests : IClassFixture<StatFixture>
{
    private const string RecordsOfNode =
        @"select count(*) from olimpstat.""UserActivityTrackRecords"" where ""NodeId"" = @node";

    private readonly StatService _service;
    private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

    public UserActivityTests(StatFixture fixture) => _service = fixture.Service;

    [Fact]
    public async Task Watchdog_answers_ok_with_an_empty_body()
    {
        var response = await _service.Client.GetAsync("/!/watchdog");

        Assert.Equal(200, (int)response.StatusCode);
        Assert.Equal("", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Track_stores_the_record()
    {
        var nodeId = Guid.NewGuid();

        var result = await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:01:00", "{}");

        Assert.True(result.GetProperty("Value").GetBoolean());
        Assert.Equal(1, StatService.Count(RecordsOfNode, nodeId));
    }

    [Fact]
    public async Task Track_answers_false_with_the_error_for_an_unreadable_client_time()
    {
        var nodeId = Guid.NewGuid();

        var result = await StatFixture.Track(_service, nodeId, 0, "yesterday", "2024-03-01 10:01:00", "{}");

        Assert.False(result.GetProperty("Value").GetBoolean());
        Assert.Contains("yesterday", result.GetProperty("Message").GetString());
        Assert.Equal(0, StatService.Count(RecordsOfNode, nodeId));
    }

    [Fact]
    public async Task Fetch_by_courses_sums_preparation_time_of_all_versions_under_the_latest_name()
    {
        var result = await _service.PostAsync("api/useractivity/fetch-by-courses",
            new { EmployeeIds = new[] { StatFixture.EmployeeId }, From = Today, To = Today });

        Assert.True(result.GetProperty("success").GetBoolean());
        var row = Assert.Single(result.GetProperty("data").EnumerateArray());
        Assert.Equal(StatFixture.MaterialId, row.GetProperty("MaterialId").GetGuid());
        Assert.Equal("Course v2", row.GetProperty("MaterialName").GetString());
        // 5 + 3 (overlap counted once) + 30 (capped); the exam minutes are not preparation.
        Assert.Equal("00:38:00", row.GetProperty("SpentTime").GetString());
    }

    [Fact]
    public async Task Fetch_aggregated_by_courses_sums_per_employee_within_the_dates()
    {
        var today = await _service.PostAsync("api/useractivity/fetch-aggregated-by-courses",
            new { EmployeeIds = new[] { StatFixture.EmployeeId }, From = Today, To = Today });
        var tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
        var later = await _service.PostAsync("api/useractivity/fetch-aggregated-by-courses",
            new { EmployeeIds = new[] { StatFixture.EmployeeId }, From = tomorrow });

        var row = Assert.Single(today.GetProperty("data").EnumerateArray());
        Assert.Equal(StatFixture.EmployeeId, row.GetProperty("EmployeeId").GetGuid());
        Assert.Equal("00:38:00", row.GetProperty("SpentTime").GetString());
        Assert.Empty(later.GetProperty("data").EnumerateArray());
    }

    [Fact]
    public async Task Fetch_by_courses_with_interval_answers_each_requested_interval()
    {
        var result = await _service.PostAsync("api/useractivity/fetch-by-courses-with-interval", new
        {
            Employeeid = StatFixture.EmployeeId,
            MaterialsWithInterval = new[]
            {
                new { MaterialId = StatFixture.MaterialId, From = Today, To = Today },
                new { MaterialId = StatFixture.MaterialId, From = "2020-01-01", To = "2020-01-31" }
            }
        });

        Assert.True(result.GetProperty("success").GetBoolean());
        var row = Assert.Single(result.GetProperty("data").EnumerateArray());
        Assert.Equal(StatFixture.MaterialId, row.GetProperty("MaterialId").GetGuid());
        Assert.Equal("00:38:00", row.GetProperty("SpentTime").GetString());
    }

    [Fact]
    public async Task Fetch_by_topics_counts_only_records_with_a_topic()
    {
        var result = await _service.PostAsync("api/useractivity/fetch-by-topics",
            new { EmployeeIds = new[] { StatFixture.EmployeeId } });

        var row = Assert.Single(result.GetProperty("data").EnumerateArray());
        Assert.Equal("Extinguishers", row.GetProperty("TopicName").GetString());
        Assert.Equal(1, row.GetProperty("TopicNumber").GetInt32());
        Assert.Equal("Course v2", row.GetProperty("MaterialName").GetString());
        Assert.Equal("00:08:00", row.GetProperty("SpentTime").GetString());
        Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), row.GetProperty("StartPreparationDate").GetDateTime());
    }

    [Fact]
    public async Task Fetch_by_topics_keeps_apart_topics_of_one_name_with_other_numbers()
    {
        var nodeId = Guid.NewGuid();
        var employeeId = Guid.NewGuid();
        var materialId = Guid.NewGuid();
        string Payload(int number) => JsonSerializer.Serialize(new { EmployeeId = employeeId, MaterialId = materialId,
            MaterialVersion = 1, MaterialName = "X", TopicName = "Safety", TopicNumber = number });

        await StatFixture.Track(_service, nodeId, 2, "2024-03-01 10:00:00", "2024-03-01 10:05:00", Payload(1));
        await StatFixture.Track(_service, nodeId, 2, "2024-03-01 11:00:00", "2024-03-01 11:03:00", Payload(2));
        await StatFixture.WaitAggregatedAsync(nodeId);

        var result = await _service.PostAsync("api/useractivity/fetch-by-topics", new { EmployeeIds = new[] { employeeId } });
        Assert.Equal(new[] { "1 00:05:00", "2 00:03:00" }, result.GetProperty("data").EnumerateArray()
            .Select(r => $"{r.GetProperty("TopicNumber").GetInt32()} {r.GetProperty("SpentTime").GetString()}").Order());
    }

    [Fact]
    public async Task Fetch_last_version_courses_names_each_course_by_its_latest_version()
    {
        var result = await _service.GetAsync("api/useractivity/fetch-last-version-courses");

        var course = Assert.Single(result.GetProperty("data").EnumerateArray(),
            c => c.GetProperty("id").GetGuid() == StatFixture.MaterialId);
        Assert.Equal("Course v2", course.GetProperty("name").GetString());
    }

    [Fact]
    public async Task Records_without_a_course_payload_are_aggregated_without_totals()
    {
        var nodeId = Guid.NewGuid();
        var employeeId = Guid.NewGuid();
        var payload = JsonSerializer.Serialize(new { EmployeeId = employeeId, MaterialId = Guid.NewGuid(), MaterialVersion = 1, MaterialName = "X" });

        // The Prepare home page aggregates nothing; an unreadable payload is skipped.
        await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:05:00", payload);
        await StatFixture.Track(_service, nodeId, 1, "2024-03-01 10:00:00", "2024-03-01 10:05:00", "not json");
        await StatFixture.WaitAggregatedAsync(nodeId);

        var result = await _service.PostAsync("api/useractivity/fetch-by-courses",
            new { EmployeeIds = new[] { employeeId } });
        Assert.Empty(result.GetProperty("data").EnumerateArray());
    }

    [Fact]
    public async Task Heatmap_by_source_returns_the_tracked_mouse_movements()
    {
        var nodeId = Guid.NewGuid();
        var extended = JsonSerializer.Serialize(new
        {
            UserInfo = new { WindowSize = new[] { 1280, 720 } },
            MouseMovements = new[] { new long[] { 10, 20 }, new long[] { 30, 40 }, new long[] { 5 } }
        });

        await StatFixture.Track(_service, nodeId, 8, "2024-03-01 10:00:00", "2024-03-01 10:01:00", "{}", extended);
        await StatFixture.WaitAggregatedAsync(nodeId);
        var result = await _service.PostAsync("api/heatmaps/demo-mouse-movements-by-source",
            new { NodeId = nodeId, Source = 8, WindowsHeight = 720, WindowsWidth = 1280 });

        Assert.True(result.GetProperty("success").GetBoolean());
        Assert.Equal("[[10,20],[30,40]]", result.GetProperty("data").GetRawText());
    }

    [Fact]
    public async Task Remove_deletes_the_node_records_in_the_range_and_rejects_other_formats()
    {
        var nodeId = Guid.NewGuid();
        await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:01:00", "{}");
        await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:02:00", "{}");
        var day = DateTime.Now.ToString("yyyy.MM.dd");

        var rejected = await _service.PostAsync("api/useractivity/remove",
            new { NodeId = nodeId, From = Today, To = Today });
        Assert.False(rejected.GetProperty("Value").GetBoolean());
        Assert.Equal("Params [From] and [To] must have [yyyy.MM.dd HH:mm] format.", rejected.GetProperty("Message").GetString());
        Assert.Equal(2, StatService.Count(RecordsOfNode, nodeId));

        var removed = await _service.PostAsync("api/useractivity/remove",
            new { NodeId = nodeId, From = day + " 00:00", To = day + " 23:59" });
        Assert.True(removed.GetProperty("Value").GetBoolean());
        Assert.Equal(0, StatService.Count(RecordsOfNode, nodeId));
    }

    [Fact]
    public async Task Removal_background_service_deletes_aggregated_records_older_than_the_setting()
    {
        var nodeId = Guid.NewGuid();
        await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:01:00", "{}");
        await StatFixture.WaitAggregatedAsync(nodeId);

        // A second service that only purges, counting records of today as made 2 days ago.
        using (new StatService(
                   "AllowAggregation=false",
                   "RemoveAggregatedRecordsIfWereMadeMoreThanDays=-2",
                   "RemoveAggregatedRecordsDelayInMilliseconds=0"))
        {
            await StatService.WaitForAsync(() => Task.FromResult(StatService.Count(RecordsOfNode, nodeId) == 0));
        }
    }

    [Fact]
    public async Task Removal_keeps_aggregated_records_not_older_than_the_setting()
    {
        var nodeId = Guid.NewGuid();
        await StatFixture.Track(_service, nodeId, 0, "2024-03-01 10:00:00", "2024-03-01 10:01:00", "{}");
        await StatFixture.WaitAggregatedAsync(nodeId);

        // As Program wires it, with 0 days: a record of today is not older than today.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        var options = new DbContextOptionsBuilder<CalvanexStatLocalDbContext>()
            .UseNpgsql(StatService.ConnectionString(StatService.Database)).Options;
        await using var context = new CalvanexStatLocalDbContext(options);
        var service = new DefaultRemoveAggregatedUserActivityRecordsService(
            new DefaultAggregatedUserActivityRecordRepository(context),
            new DefaultStatConfiguration(30, 100, 5000, false, 50, true, 100, 0, 0, true, 60));

        await service.RemoveAggregatedAsync(CancellationToken.None);

        Assert.Equal(1, StatService.Count(RecordsOfNode, nodeId));
    }
}
