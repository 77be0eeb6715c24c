using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calvanex.Stat.Tests;

/// <summary>
/// The built Calvanex.Stat started as a process (dotnet Calvanex.Stat.dll --urls ...) from its own
/// output folder, on a database of its own (calvanex_stat_tests) of the server that CALVANEX_TEST_PG
/// names (default postgresql://postgres:postgres@127.0.0.1:5555/Calvanex).
/// </summary>
public sealed class StatService : IDisposable
{
    public const string Database = "calvanex_stat_tests";

    private readonly Process _process;

    public StatService(params string[] settings)
    {
        var port = FreePort();
        BaseAddress = new Uri($"http://127.0.0.1:{port}");
        var dir = ServiceDirectory();
        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = dir,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        psi.ArgumentList.Add(Path.Combine(dir, "Calvanex.Stat.dll"));
        psi.ArgumentList.Add("--urls");
        psi.ArgumentList.Add(BaseAddress.ToString());
        foreach (var setting in settings)
            psi.ArgumentList.Add("--" + setting);
        psi.Environment["ConnectionStrings__DefaultConnection"] = ConnectionString(Database);
        _process = Process.Start(psi)!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        Client = new HttpClient { BaseAddress = BaseAddress };
        WaitUntilUp();
    }

    public Uri BaseAddress { get; }
    public HttpClient Client { get; }

    public async Task<JsonElement> PostAsync(string path, object body)
    {
        var response = await Client.PostAsJsonAsync(path, body);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    public async Task<JsonElement> GetAsync(string path)
    {
        var response = await Client.GetAsync(path);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    public void Dispose()
    {
        Client.Dispose();
        if (!_process.HasExited)
        {
            _process.Kill(true);
            _process.WaitForExit(10000);
        }
        _process.Dispose();
    }

    /// <summary>
    /// Drops and creates the test database, so the service's initializer builds its schema anew.
    /// </summary>
    public static void RecreateDatabase()
    {
        using var connection = new NpgsqlConnection(ConnectionString(null));
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"DROP DATABASE IF EXISTS {Database} WITH (FORCE)";
        command.ExecuteNonQuery();
        command.CommandText = $"CREATE DATABASE {Database}";
        command.ExecuteNonQuery();
    }

    public static long Count(string sql, Guid nodeId)
    {
        using var connection = new NpgsqlConnection(ConnectionString(Database));
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.Parameters.AddWithValue("node", nodeId);
        return (long)command.ExecuteScalar()!;
    }

    /// <summary>
    /// Polls until the condition holds (the background services work on their own delays).
    /// </summary>
    public static async Task WaitForAsync(Func<Task<bool>> condition, int seconds = 60)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (!await condition())
        {
            Assert.True(DateTime.UtcNow < until, "timed out");
            await Task.Delay(200);
        }
    }

    public static string ConnectionString(string? database)
    {
        var url = new Uri(Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
            ?? "postgresql://postgres:postgres@127.0.0.1:5555/Calvanex");
        var user = url.UserInfo.Split(':');
        return new NpgsqlConnectionStringBuilder
        {
            Host = url.Host,
            Port = url.Port > 0 ? url.Port : 5432,
            Username = Uri.UnescapeDataString(user[0]),
            Password = user.Length > 1 ? Uri.UnescapeDataString(user[1]) : null,
            Database = database ?? url.AbsolutePath.TrimStart('/'),
            Pooling = false
        }.ConnectionString;
    }

    private void WaitUntilUp()
    {
        var until = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            Assert.False(_process.HasExited, "Calvanex.Stat exited at start");
            try
            {
                if (Client.GetAsync("/!/watchdog").Result.StatusCode == HttpStatusCode.OK)
                    return;
            }
            catch (AggregateException)
            {
            }
            Assert.True(DateTime.UtcNow < until, "Calvanex.Stat did not start");
            Thread.Sleep(200);
        }
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// 004_CalvanexStat/bin/&lt;configuration&gt;/net10.0 of this checkout, built with the tests.
    /// </summary>
    private static string ServiceDirectory()
    {
        var testDir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var framework = testDir.Name;
        var configuration = testDir.Parent!.Name;
        var root = testDir;
        while (!Directory.Exists(Path.Combine(root.FullName, "004_CalvanexStat")))
            root = root.Parent!;
        return Path.Combine(root.FullName, "004_CalvanexStat", "bin", configuration, framework);
    }
}
