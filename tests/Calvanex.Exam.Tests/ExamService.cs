using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Calvanex.EventStore.Dal;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calvanex.Exam.Tests;

/// <summary>
/// The built Calvanex.Exam started as a process (dotnet Calvanex.Exam.dll) from its own output
/// folder, with a working folder of its own: appsettings.json (a free port, the test database, the
/// course and module paths) and a copy of 035's Content. The database (calvanex_exam_tests on the
/// server CALVANEX_TEST_PG names, default postgresql://postgres:postgres@127.0.0.1:5555/Calvanex)
/// holds the legacy tables the service reads (LegacySchema.sql), the event store as its DbContext
/// maps it, and one node "Calvanex" with an LMS group, exam settings and a profile.
/// No Calvanex.edi or Calvanex.aat is made: the service runs as an installation without them.
/// </summary>
public sealed class ExamService : IDisposable
{
    public const string Database = "calvanex_exam_tests";
    public const string NodeName = "Calvanex";
    public const string NodeCss = "body{color:red}";
    public static readonly Guid NodeId = Guid.Empty;
    public static readonly Guid MaterialId = Guid.Parse("11111111-1111-1111-1111-111111111111");

    private readonly Process _process;
    private readonly string _workingDirectory;

    /// <summary>
    /// The service's own mapping of DateTime (set in its Startup), for the code's classes used here.
    /// </summary>
    static ExamService()
    {
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
    }

    public ExamService()
    {
        RecreateDatabase();
        _workingDirectory = Directory.CreateTempSubdirectory("calvanex-exam-").FullName;
        var repository = RepositoryDirectory();
        CopyDirectory(Path.Combine(repository, "035_CalvanexExam", "Content"), Path.Combine(_workingDirectory, "Content"));
        var output = Path.Combine(repository, "035_CalvanexExam", "bin", Configuration(), "net10.0");

        // VersionProvider reads the file version of the legacy program's Calvanex.dll beside the
        // edi path; this copy of the package library stands in for it (no edi is put there).
        var modules = Directory.CreateDirectory(Path.Combine(_workingDirectory, "modules", "Calvanex")).FullName;
        File.Copy(Path.Combine(output, "Calvanex.Package.dll"), Path.Combine(modules, "Calvanex.dll"));
        var courses = Directory.CreateDirectory(Path.Combine(_workingDirectory, "courses")).FullName;
        CoursePackage.WriteAsync(Path.Combine(courses, "course.ecp")).Wait();

        var port = FreePort();
        BaseAddress = new Uri($"http://127.0.0.1:{port}");
        File.WriteAllText(Path.Combine(_workingDirectory, "appsettings.json"), $$"""
            {
              "URLS": "{{BaseAddress}}",
              "ConnectionStrings": { "DefaultConnection": "{{ConnectionString(Database)}}" },
              "CourseDirectoryPath": "./courses",
              "CalvanexEdiPath": "./modules/Calvanex/Calvanex.edi",
              "CalvanexAatPath": "./modules/Calvanex/Calvanex.aat",
              "EventStoreConsumerWaitMilliseconds": 300,
              "EventStoreProducerWaitMilliseconds": 300,
              "Logging": { "LogLevel": { "Default": "Warning" } }
            }
            """);

        var psi = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = _workingDirectory,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        psi.ArgumentList.Add(Path.Combine(output, "Calvanex.Exam.dll"));
        _process = Process.Start(psi)!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        Client = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = BaseAddress };
        WaitUntilUp();
    }

    public Uri BaseAddress { get; }
    public HttpClient Client { get; }

    public async Task<string> GetStringAsync(string path, HttpStatusCode expected = HttpStatusCode.OK)
    {
        var response = await Client.GetAsync(path);
        var body = await response.Content.ReadAsStringAsync();
        Assert.True(expected == response.StatusCode, $"{response.StatusCode}: {body}");
        return body;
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
        Directory.Delete(_workingDirectory, true);
    }

    public static object Scalar(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new NpgsqlConnection(ConnectionString(Database));
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        return command.ExecuteScalar();
    }

    /// <summary>
    /// Polls until the condition holds (the event-store runners work on their own delays).
    /// </summary>
    public static async Task WaitForAsync(Func<bool> condition, int seconds = 30)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < until, "timed out");
            await Task.Delay(200);
        }
    }

    public static DbContextOptions<T> Options<T>() where T : DbContext
        => new DbContextOptionsBuilder<T>().UseNpgsql(ConnectionString(Database)).Options;

    public static string ConnectionString(string database)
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

    private static void RecreateDatabase()
    {
        using (var connection = new NpgsqlConnection(ConnectionString(null)))
        {
            connection.Open();
            Execute(connection, $"DROP DATABASE IF EXISTS {Database} WITH (FORCE)");
            Execute(connection, $"CREATE DATABASE {Database}");
        }

        using (var connection = new NpgsqlConnection(ConnectionString(Database)))
        {
            connection.Open();
            Execute(connection, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LegacySchema.sql")));
            using (var eventStore = new CalvanexEventStoreDbContext(Options<CalvanexEventStoreDbContext>()))
                Execute(connection, eventStore.Database.GenerateCreateScript());

            var node = new NpgsqlCommand(
                """
                INSERT INTO "CalvanexCatalogue".nodes (id, name, params) VALUES (@node, @name, '');
                INSERT INTO "CalvanexCatalogue".branches VALUES (@material, 'Course', 'C-1', 'course.ecp', 'MaterialBranch', 'Course', NULL, NULL, false);
                INSERT INTO "CalvanexCatalogue".materials VALUES (1, 'C-1', 'Course', 'course.ecp', false, 1);
                INSERT INTO "CalvanexCatalogue".activematerialsonnodes VALUES (@material, 1, @node, true);
                INSERT INTO "Calvanex".setting VALUES ('calvanex/lms-config-group/default', '1', 'int');
                INSERT INTO "Calvanex".setting VALUES ('calvanex/lms-config/lms-css', @css, 'string');
                INSERT INTO "Calvanex".setting VALUES ('calvanex/scorm-mappings/mapped-login', 'login-of-calvanex', 'string');
                INSERT INTO "Calvanex".examsettings VALUES (1, 20, false, true, 'Examiner', false, 'TimeForTicket');
                INSERT INTO "Calvanex"."group" VALUES (1, 'LMS', true, true, 1, 1);
                INSERT INTO "Calvanex".profile VALUES (7, 'Profile', false, false, NULL);
                INSERT INTO "Calvanex".profilecourse VALUES (7, @material);
                CREATE SCHEMA "Node2";
                CREATE TABLE "Node2".setting (id text PRIMARY KEY, value text, type text);
                INSERT INTO "Node2".setting VALUES ('calvanex/scorm-mappings/mapped-login', 'login-of-node2', 'string');
                """, connection);
            node.Parameters.AddWithValue("node", NodeId);
            node.Parameters.AddWithValue("name", NodeName);
            node.Parameters.AddWithValue("css", NodeCss);
            node.Parameters.AddWithValue("material", MaterialId);
            node.ExecuteNonQuery();
        }
    }

    private static void Execute(NpgsqlConnection connection, string sql)
    {
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    private void WaitUntilUp()
    {
        var until = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            Assert.False(_process.HasExited, "Calvanex.Exam exited at start");
            try
            {
                if (Client.GetAsync("/!/watchdog").Result.StatusCode == HttpStatusCode.OK)
                    return;
            }
            catch (AggregateException)
            {
            }
            Assert.True(DateTime.UtcNow < until, "Calvanex.Exam did not start");
            Thread.Sleep(200);
        }
    }

    private static string RepositoryDirectory()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "035_CalvanexExam")))
            dir = dir.Parent!;
        return dir.FullName;
    }

    private static string Configuration()
        => new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent!.Name;

    private static void CopyDirectory(string source, string target)
    {
        foreach (var file in Directory.EnumerateFiles(source, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(target, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to)!);
            File.Copy(file, to);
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
}

[CollectionDefinition(Name)]
public class ExamServiceCollection : ICollectionFixture<ExamService>
{
    public const string Name = "exam service";
}
