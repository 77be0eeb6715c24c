/*
 * Starts the Sink in process from its own Program against a database created for the tests, and
 * starts the peer program on a real Kestrel port. It then offers helpers that write events into
 * the web program's journal and poll the Sink's journal and offsets. InitializeAsync's order
 * matters: the database, the event store schema, the peers' URL and the environment variables must
 * all be in place before the Sink's host is built. The Sink's non-generic ILogger is replaced by
 * one that queues every formatted line in Logs.
 */
extern alias peers;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NaCl;
using Npgsql;
using Xunit;
using Calvanex.EventStore.Dal;
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.Sink.Tests;

/// <summary>
/// Starts the Sink from its own Program on a database of its own (the event store schema as the
/// web program creates it), and the RosMinTrud / file receiver stand-ins on 127.0.0.1. The Sink's
/// logger is swapped for one that keeps the lines, so that what the code only logs can be seen.
/// </summary>
public sealed class SinkFixture : IAsyncLifetime
{
    public const string MonolithJournal = "calvanex-enterprise-monolit-app-journal";
    public const string SinkJournal = "calvanex-sink-journal";

    /// <summary>
    /// Used only to reach the server for creating the test database; every other connection uses
    /// Connection.
    /// </summary>
    private static readonly string BaseConnection = Environment.GetEnvironmentVariable("CALVANEX_SINK_TEST_PG")
        ?? "Host=127.0.0.1;Port=5555;Database=Calvanex;Username=postgres;Password=postgres";

    /// <summary>
    /// Same server and credentials as BaseConnection, with the database switched to
    /// calvanex_sink_tests.
    /// </summary>
    public string Connection { get; } = new NpgsqlConnectionStringBuilder(BaseConnection) { Database = "calvanex_sink_tests" }.ConnectionString;

    public ConcurrentQueue<string> Logs { get; } = new();

    public string ReceivedFilesDir { get; } = Path.Combine(Path.GetTempPath(), "sink-tests-received-" + Guid.NewGuid().ToString("N"));

    public string PeersUrl { get; private set; }

    public WebApplicationFactory<Program> Sink { get; private set; }

    private WebApplicationFactory<peers::Program> _peers;

    public async Task InitializeAsync()
    {
        // As the Sink's Program does; Npgsql reads it once, at its first use in this process.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        await using (var admin = new NpgsqlConnection(BaseConnection))
        {
            await admin.OpenAsync();
            // PostgreSQL's CREATE DATABASE has no IF NOT EXISTS, so the catalog is asked first;
            // when no row comes back, ExecuteScalarAsync returns null.
            await using var exists = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = 'calvanex_sink_tests'", admin);
            if (await exists.ExecuteScalarAsync() == null)
            {
                await new NpgsqlCommand("CREATE DATABASE calvanex_sink_tests", admin).ExecuteNonQueryAsync();
            }
        }

        await using (var db = new NpgsqlConnection(Connection))
        {
            await db.OpenAsync();
            // Dropped and recreated on every start, so events and offsets from earlier runs are
            // gone.
            await new NpgsqlCommand(@"DROP SCHEMA IF EXISTS ""CalvanexEventStore"" CASCADE;
CREATE SCHEMA ""CalvanexEventStore"";
CREATE TABLE ""CalvanexEventStore"".events (id serial PRIMARY KEY, createdby timestamp NOT NULL, content text NOT NULL, journal text NOT NULL);
CREATE TABLE ""CalvanexEventStore"".offsets (id serial PRIMARY KEY, createdby timestamp NOT NULL, lastupdated timestamp NULL, consumeridentity text NOT NULL, journal text NOT NULL, value integer NOT NULL);", db).ExecuteNonQueryAsync();
        }

        _peers = new WebApplicationFactory<peers::Program>().WithWebHostBuilder(b => b.UseSetting("ReceivedFilesDir", ReceivedFilesDir));
        // Port 0 lets the OS choose; the address actually bound is read back from the server's
        // features.
        _peers.UseKestrel(o => o.Listen(IPAddress.Loopback, 0));
        _peers.StartServer();
        PeersUrl = _peers.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();

        // Set before the Sink's host is built; the double underscore maps to the configuration key
        // separator, giving ConnectionStrings:DefaultConnection.
        Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", Connection);
        Environment.SetEnvironmentVariable("EventStoreConsumerWaitMilliseconds", "200");
        // ConfigureTestServices runs after the program's own registrations, so this ILogger
        // singleton is the one that gets resolved.
        Sink = new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.ConfigureTestServices(services =>
            services.AddSingleton<ILogger>(new KeepingLogger(Logs))));
        // Creating a client forces the Sink's host to be built and started; the client itself is
        // not needed.
        Sink.CreateClient().Dispose();
    }

    public async Task DisposeAsync()
    {
        await Sink.DisposeAsync();
        await _peers.DisposeAsync();
    }

    /// <summary>Puts an event into the web program's journal, as its producer writes it.</summary>
    public async Task ProduceAsync(int type, string json)
    {
        await using var context = NewContext();
        // Content is the type, the literal separator, then the JSON: type 7 with {"a":1} becomes
        // 7event-type-separator{"a":1}.
        await new DefaultEventStoreProducer(context).ProduceAsync(MonolithJournal, $"{type}event-type-separator{json}");
    }

    /// <summary>Waits for the Sink's event whose content holds the marker.</summary>
    public async Task<string> WaitSinkEventAsync(string marker, int seconds = 30)
    {
        // Ten polls a second: 30 seconds gives 300 attempts of 100 ms, each with a fresh context
        // so no tracked result is reused.
        for (var i = 0; i < seconds * 10; i++)
        {
            await using var context = NewContext();
            var found = await context.Set<Event>().Where(e => e.Journal == SinkJournal && e.Content.Contains(marker)).Select(e => e.Content).FirstOrDefaultAsync();
            if (found != null) return found;
            await Task.Delay(100);
        }

        throw new TimeoutException($"No Sink event with [{marker}]");
    }

    public async Task<int> CountSinkEventsAsync(string marker)
    {
        await using var context = NewContext();
        return await context.Set<Event>().CountAsync(e => e.Journal == SinkJournal && e.Content.Contains(marker));
    }

    /// <summary>Waits until the Sink has committed every event put in so far.</summary>
    public async Task WaitAllConsumedAsync()
    {
        for (var i = 0; i < 300; i++)
        {
            await using var context = NewContext();
            // Needs at least one produced event, because MaxAsync over an empty set of ints
            // throws.
            var last = await context.Set<Event>().Where(e => e.Journal == MonolithJournal).MaxAsync(e => e.Id);
            // Ids are serial, so an offset of the web journal at or above the last id means
            // everything so far was taken: with events 1 to 5 and an offset of 5, the method
            // returns.
            if (await context.Set<Offset>().AnyAsync(o => o.Journal == MonolithJournal && o.Value >= last)) return;
            await Task.Delay(100);
        }

        throw new TimeoutException("The Sink did not consume the journal");
    }

    /// <summary>Encrypts an API key the way the web program hands it over (nonce + sealed text).</summary>
    public static string EncryptApiKey(string apiKey)
    {
        // XSalsa20-Poly1305 takes a 32-byte key, here the ASCII bytes of a fixed string.
        using var box = new XSalsa20Poly1305(Encoding.ASCII.GetBytes("SECRET_KEY_PLACEHOLDER_32_BYTES_"));
        // Two new GUIDs give 32 bytes; the first 24 form the nonce XSalsa20 takes.
        var nonce = Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).Take(24).ToArray();
        var message = Encoding.UTF8.GetBytes(apiKey);
        // The sealed text is 16 bytes longer than the message, to hold the Poly1305 tag.
        var cipher = new byte[message.Length + 16];
        box.Encrypt(cipher, message, nonce);
        // Nonce first, then sealed text: a 10-byte key gives 24 + 26 = 50 bytes, which is 68
        // Base64 characters.
        return Convert.ToBase64String(nonce.Concat(cipher).ToArray());
    }

    private CalvanexEventStoreDbContext NewContext() =>
        new(new DbContextOptionsBuilder<CalvanexEventStoreDbContext>().UseNpgsql(Connection).Options);

    /// <summary>
    /// Tracks no scopes and enables every level; each call queues one line in the form Level:
    /// message.
    /// </summary>
    private sealed class KeepingLogger(ConcurrentQueue<string> lines) : ILogger
    {
        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            lines.Enqueue($"{logLevel}: {formatter(state, exception)}");
    }
}
