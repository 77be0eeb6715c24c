using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Calvanex.Sink.Tests;

/// <summary>
/// Each job of the Sink as its Program wires it: events put into the web program's journal, the
/// Sink's answers read back from its own journal, the stand-ins on 127.0.0.1 on the other side.
/// </summary>
public class SinkJobsTests : IClassFixture<SinkFixture>
{
    private readonly SinkFixture _fixture;

    public SinkJobsTests(SinkFixture fixture)
    {
        _fixture = fixture;
    }

    [Fact]
    public async Task Watchdog_answers_200()
    {
        using var client = _fixture.Sink.CreateClient();
        var response = await client.GetAsync("/!/watchdog");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    [Fact]
    public async Task Push_sends_the_zipped_package_and_answers_with_the_registry_reply()
    {
        var id = Guid.NewGuid().ToString("N");
        var path = WritePackage("P-push");
        await _fixture.ProduceAsync(26, PushJson(id, path, SinkFixture.EncryptApiKey("key")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11);
        Assert.Equal(0, (int) result["Status"]);
        Assert.Contains("<Accepted>1</Accepted>", (string) result["Message"]);
        Assert.Equal("node1", (string) result["CalvanexNodeName"]);
        Assert.False(File.Exists(path.Replace(".xml", ".olot")));
    }

    [Fact]
    public async Task Push_of_a_package_with_an_upper_case_extension_sends_its_records()
    {
        var id = Guid.NewGuid().ToString("N");
        var written = WritePackage("P-upper");
        var path = Path.ChangeExtension(written, ".XML");
        File.Move(written, path);
        await _fixture.ProduceAsync(26, PushJson(id, path, SinkFixture.EncryptApiKey("key")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11);
        Assert.Equal(0, (int) result["Status"]);
        Assert.Contains("<Accepted>1</Accepted>", (string) result["Message"]);
        Assert.False(File.Exists(Path.ChangeExtension(path, ".olot")));
    }

    [Fact]
    public async Task Push_refused_by_the_registry_answers_failed_with_its_message()
    {
        var id = Guid.NewGuid().ToString("N");
        await _fixture.ProduceAsync(26, PushJson(id, WritePackage("P-refused"), SinkFixture.EncryptApiKey("")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11);
        Assert.Equal(1, (int) result["Status"]);
        Assert.Equal("API key is missing", (string) result["Message"]);
    }

    [Fact]
    public async Task Pull_saves_the_registry_reply_to_the_given_path()
    {
        var pushId = Guid.NewGuid().ToString("N");
        await _fixture.ProduceAsync(26, PushJson(pushId, WritePackage("P-pull"), SinkFixture.EncryptApiKey("key")));
        await _fixture.WaitSinkEventAsync(Dashed(pushId));

        var id = Guid.NewGuid().ToString("N");
        var path = Path.Combine(Path.GetTempPath(), $"Register-package-{id}.xml");
        await _fixture.ProduceAsync(27, PullJson(id, path, SinkFixture.EncryptApiKey("key")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 28);
        Assert.Equal(0, (int) result["Status"]);
        Assert.Equal(path, (string) result["FilePath"]);
        Assert.Contains("<ProtocolNumber>P-pull</ProtocolNumber>", File.ReadAllText(path));
    }

    [Fact]
    public async Task Pull_over_an_older_longer_file_leaves_only_the_registry_reply()
    {
        var id = Guid.NewGuid().ToString("N");
        var path = Path.Combine(Path.GetTempPath(), $"Register-package-{id}.xml");
        File.WriteAllText(path, "<OlderReply>" + new string('x', 100000) + "</OlderReply>");
        await _fixture.ProduceAsync(27, PullJson(id, path, SinkFixture.EncryptApiKey("key")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 28);
        Assert.Equal(0, (int) result["Status"]);
        var saved = File.ReadAllText(path);
        Assert.StartsWith("<RegistrySet", saved);
        Assert.DoesNotContain("OlderReply", saved);
    }

    [Fact]
    public async Task Pull_refused_answers_failed_and_writes_no_file()
    {
        var id = Guid.NewGuid().ToString("N");
        var path = Path.Combine(Path.GetTempPath(), $"Register-package-{id}.xml");
        await _fixture.ProduceAsync(27, PullJson(id, path, SinkFixture.EncryptApiKey("")));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 28);
        Assert.Equal(1, (int) result["Status"]);
        Assert.Contains("401", (string) result["Message"]);
        Assert.False(File.Exists(path));
    }

    [Fact]
    public async Task Http_file_reaches_the_receiver()
    {
        var id = Guid.NewGuid().ToString("N");
        await _fixture.ProduceAsync(10, FileJson(id, $"{_fixture.PeersUrl}/files/backup", $"{id}.txt", "hello from sink"u8.ToArray()));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11);
        Assert.Equal(0, (int) result["Status"]);
        Assert.Equal("hello from sink", File.ReadAllText(Path.Combine(_fixture.ReceivedFilesDir, $"{id}.txt")));
    }

    [Fact]
    public async Task Http_file_to_an_address_that_answers_404_is_reported_failed()
    {
        var id = Guid.NewGuid().ToString("N");
        await _fixture.ProduceAsync(10, FileJson(id, $"{_fixture.PeersUrl}/nowhere", "a.txt", [1, 2, 3]));

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11);
        Assert.Equal(1, (int) result["Status"]);
        Assert.Contains("404", (string) result["Message"]);
        Assert.Contains("WebException", (string) result["MessageToLog"]);
    }

    [Fact]
    public async Task Email_takes_the_not_supported_path_off_Windows()
    {
        var id = Guid.NewGuid().ToString("N");
        var before = _fixture.Logs.Count(l => l.Contains("NOT SUPPORTED FOR LINUX"));
        await _fixture.ProduceAsync(8, $$"""{"AsyncOperationId":"{{id}}","NodeId":"{{id}}","NotificationSettings":{"Transport":"Exchange2013","ServerName":"https://127.0.0.1/EWS/Exchange.asmx","Login":"u"},"Notifications":[{"Message":{"Subject":"s","Body":"b"},"Receivers":[{"EmailAddress":"a@example.org"}]}]}""");

        var result = Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 9);
        Assert.True((bool) result["Success"]);
        Assert.Equal(before + 1, _fixture.Logs.Count(l => l.Contains("NOT SUPPORTED FOR LINUX")));
    }

    [Fact]
    public async Task Proxy_change_rewrites_the_settings_file_and_asks_for_a_restart_only_when_something_changed()
    {
        var settingsPath = Path.Combine(Directory.GetCurrentDirectory(), "appsettings.json");
        var original = File.ReadAllText(settingsPath);
        try
        {
            await _fixture.ProduceAsync(24, """{"ProxyAddress":"","BypassProxyOnLocal":false,"ProxyLogin":"","ProxyPassword":"","AutoDetectSystemProxyServer":false}""");
            await _fixture.WaitAllConsumedAsync();
            Assert.Equal(original, File.ReadAllText(settingsPath));

            await _fixture.ProduceAsync(24, """{"ProxyAddress":"http://127.0.0.1:3128","BypassProxyOnLocal":true,"ProxyLogin":"l","ProxyPassword":"p","AutoDetectSystemProxyServer":false}""");
            var restart = Payload(await _fixture.WaitSinkEventAsync("ServiceName"), 25);
            Assert.Equal("Calvanex.Sink (microservice)", (string) restart["ServiceName"]);
            Assert.Equal(1, await _fixture.CountSinkEventsAsync("ServiceName"));

            var settings = JObject.Parse(File.ReadAllText(settingsPath));
            Assert.Equal("http://127.0.0.1:3128", (string) settings["ProxyAddress"]);
            Assert.True((bool) settings["BypassProxyOnLocal"]);
            Assert.Equal("l", (string) settings["ProxyLogin"]);
            Assert.NotNull(settings["ConnectionStrings"]?["DefaultConnection"]);
        }
        finally
        {
            File.WriteAllText(settingsPath, original);
        }
    }

    [Fact]
    public async Task Bad_and_unknown_events_are_logged_or_skipped_and_the_next_one_is_handled()
    {
        var id = Guid.NewGuid().ToString("N");
        await _fixture.ProduceAsync(10, "{not json " + id);
        await _fixture.ProduceAsync(99, "{}");
        await _fixture.ProduceAsync(10, FileJson(id, $"{_fixture.PeersUrl}/files/x", $"{id}.bin", [7]));

        Assert.Equal(0, (int) Payload(await _fixture.WaitSinkEventAsync(Dashed(id)), 11)["Status"]);
        Assert.Contains(_fixture.Logs, l => l.StartsWith("Error") && l.Contains("{not json " + id));
    }

    private static string Dashed(string id) => Guid.Parse(id).ToString();

    private static JObject Payload(string content, int type)
    {
        var parts = content.Split("event-type-separator");
        Assert.Equal(type.ToString(), parts[0]);
        return JObject.Parse(parts[1]);
    }

    private string PushJson(string id, string path, string key) =>
        $$"""{"AsyncOperationId":"{{id}}","NodeName":"node1","TimeoutInMilliseconds":30000,"Url":"{{_fixture.PeersUrl}}/rosmintrud/push","Path":"{{path}}","EncryptedApiKey":"{{key}}"}""";

    private string PullJson(string id, string path, string key) =>
        $$"""{"AsyncOperationId":"{{id}}","NodeId":"{{id}}","TimeoutInMilliseconds":30000,"Url":"{{_fixture.PeersUrl}}/rosmintrud/pull","Path":"{{path}}","EncryptedApiKey":"{{key}}","ProtocolNumber":"P-pull"}""";

    private static string FileJson(string id, string url, string fileName, byte[] file) =>
        $$"""{"AsyncOperationId":"{{id}}","Url":"{{url}}","FileName":"{{fileName}}","File":"{{Convert.ToBase64String(file)}}","CalvanexNodeName":"node1"}""";

    private static string WritePackage(string protocolNumber)
    {
        var path = Path.Combine(Path.GetTempPath(), $"Register-package-{Guid.NewGuid()}.xml");
        File.WriteAllText(path, $"""
            <?xml version="1.0" encoding="utf-8"?>
            <RegistrySet>
            <RegistryRecord><Worker><LastName>Ivanov</LastName><Snils>123</Snils></Worker><Test isPassed="True" learnProgramId="12"><Date>2026-12-01</Date><ProtocolNumber>{protocolNumber}</ProtocolNumber></Test></RegistryRecord>
            </RegistrySet>
            """);
        return path;
    }
}
