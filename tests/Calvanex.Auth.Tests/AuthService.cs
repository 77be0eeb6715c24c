/*
 * Runs the built Calvanex.Auth as a child dotnet process in a new temporary folder, with an
 * appsettings.json written for a free loopback port, and waits until its watchdog path answers
 * 200. It then applies the AD-shaped test scheme for both scopes to a new node id. Tests reach the
 * service through Http and Post, and build passwords with Encrypt and schemes with Scheme. xUnit
 * creates one instance for the whole "auth service" collection, and Dispose kills the process and
 * removes the folder.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using NaCl;
using Xunit;

namespace Calvanex.Auth.Tests
{
    /// <summary>
    /// The service as its users start it: `dotnet Calvanex.Auth.dll` in a folder of its own with
    /// its appsettings.json (a free port, the test PostgreSQL, the test slapd's directory), and no
    /// Calvanex.edi. Without that file the service retries reading it for about five minutes
    /// before it listens; the tests begin after that.
    /// </summary>
    public sealed class AuthService : IDisposable
    {
        /// <summary>
        /// Environment variables override these defaults, so the same tests can run against another
        /// PostgreSQL or slapd.
        /// </summary>
        public static readonly string PgConnection = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
            ?? "Host=127.0.0.1;Port=5555;Database=Calvanex;Username=postgres;Password=postgres";
        /// <summary>
        /// A non-numeric CALVANEX_SLAPD_PORT makes int.Parse throw when the class is first used,
        /// before any test runs.
        /// </summary>
        public static readonly int LdapPort = int.Parse(Environment.GetEnvironmentVariable("CALVANEX_SLAPD_PORT") ?? "3389");
        public const string ReaderDn = "cn=calvanex-reader,ou=services,dc=calvanex,dc=test";

        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public AuthService()
        {
            var port = FreePort();
            Folder = Path.Combine(Path.GetTempPath(), "calvanex-auth-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The service is run from the test project's own reference to its assembly.
            // log4net.config is copied beside the settings because the new folder becomes the
            // working directory.
            var serviceDll = typeof(Calvanex.Auth.Program).Assembly.Location;
            File.Copy(Path.Combine(Path.GetDirectoryName(serviceDll)!, "log4net.config"), Path.Combine(Folder, "log4net.config"));
            // CalvanexEdiPath names a file inside the new folder that nothing creates, which is
            // how the service is started without Calvanex.edi.
            File.WriteAllText(Path.Combine(Folder, "appsettings.json"), new JsonObject
            {
                ["URLS"] = $"http://127.0.0.1:{port}",
                ["ConnectionStrings"] = new JsonObject { ["DefaultConnection"] = PgConnection },
                ["LdapNestedGroupMembershipModifier"] = "",
                ["RetryLdapOperationCount"] = 2,
                ["RemoveSearchResultsDelayMilliseconds"] = 500,
                ["CalvanexEdiPath"] = Path.Combine(Folder, "Calvanex.edi")
            }.ToJsonString());

            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = Folder, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(serviceDll);
            _process = Process.Start(start)!;
            // Output and error lines arrive on pool threads, so both handlers append under the
            // lock that Output also takes. They are attached before BeginOutputReadLine, so no
            // line is read before they exist.
            _process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.ErrorDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();

            Http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/"), Timeout = TimeSpan.FromMinutes(2) };
            var deadline = DateTime.UtcNow.AddMinutes(8);
            // Polls once a second. A refused connection surfaces from .Result as
            // AggregateException and is ignored, and a non-200 answer just loops. The wait ends
            // with the collected output if the process quits or eight minutes pass, which leaves
            // room beyond the service's own wait for the missing file.
            while (true)
            {
                try
                {
                    if (Http.GetAsync("!/watchdog").Result.StatusCode == HttpStatusCode.OK) break;
                }
                catch (AggregateException) { }
                if (_process.HasExited || DateTime.UtcNow > deadline)
                    throw new InvalidOperationException("Calvanex.Auth did not start:\n" + Output);
                Thread.Sleep(1000);
            }

            NodeId = Guid.NewGuid();
            // Each scope needs its own apply. An apply succeeds only if alice can log in with the
            // scheme, so a failure stops the fixture and reports the service's JSON answer.
            foreach (var scope in new[] { "Administration", "ExamOrPreparation" })
            {
                var applied = Post("api/ldap/schemes/apply", new { Scheme = Scheme(scope, NodeId), TestAuthenticationLogin = "alice", TestAuthenticationPassword = Encrypt("Alice-pass-1") });
                if (applied["success"]?.GetValue<bool>() != true) throw new InvalidOperationException("Scheme not applied: " + applied.ToJsonString());
            }
        }

        public string Folder { get; }
        public HttpClient Http { get; }
        /// <summary>The node for which the fixture applied both schemes.</summary>
        public Guid NodeId { get; }
        public string Output { get { lock (_output) return _output.ToString(); } }

        public JsonNode Post(string path, object body)
        {
            var response = Http.PostAsJsonAsync(path, body).Result;
            // Job failures still come back as 200, with success false and an errorCode in the
            // JSON, so callers check those fields rather than the status.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!;
        }

        /// <summary>
        /// A password as the calling program sends it: XSalsa20-Poly1305 under the all-zero key the
        /// service decrypts with, Base64 of nonce and cipher text.
        /// </summary>
        public static string Encrypt(string password)
        {
            using var box = new XSalsa20Poly1305(new byte[32]);
            // The nonce is the first 24 of the 32 bytes of two new GUIDs. The cipher buffer is 16
            // bytes longer than the message for the Poly1305 tag: the 12-byte Alice-pass-1 gives
            // 24 + 28 = 52 bytes, which is 72 Base64 characters.
            var nonce = Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).Take(24).ToArray();
            var message = Encoding.UTF8.GetBytes(password);
            var cipher = new byte[message.Length + 16];
            box.Encrypt(cipher, message, nonce);
            return Convert.ToBase64String(nonce.Concat(cipher).ToArray());
        }

        /// <summary>
        /// A scheme of the test directory in its Active Directory shape.
        /// </summary>
        public static Dictionary<string, object> Scheme(string scope, Guid nodeId, string readerPassword = "Reader-pass-1", string baseDn = "dc=calvanex,dc=test")
        {
            // Logins are read from uid and names from cn, and the reader account binds as ReaderDn
            // with the encrypted readerPassword. The optional arguments let tests pass a wrong
            // reader password or a base DN that is absent from the directory.
            return new Dictionary<string, object>
            {
                ["AuthProvider"] = "AD",
                ["Name"] = "test directory",
                ["ServerName"] = "127.0.0.1",
                ["ServerPort"] = LdapPort,
                ["BaseDN"] = baseDn,
                ["Login"] = ReaderDn,
                ["Password"] = Encrypt(readerPassword),
                ["ObjectGuidField"] = "objectGUID",
                ["LoginField"] = "uid",
                ["FullNameField"] = "cn",
                ["IsLockedField"] = "userAccountControl",
                ["EmailField"] = "mail",
                ["NumberField"] = "employeeNumber",
                ["IsEnabled"] = true,
                ["ImportOnlyActiveUsers"] = true,
                ["Scope"] = scope,
                ["CalvanexNodeId"] = nodeId
            };
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port, which is read back and
            // released for the service to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Http.Dispose();
            // Kill(true) ends the whole process tree, and the wait is capped at ten seconds. A
            // folder that cannot be deleted yet is left in the temp path.
            if (!_process.HasExited) _process.Kill(true);
            _process.WaitForExit(10000);
            _process.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// xUnit builds one AuthService for every test class marked [Collection("auth service")], so
    /// the long startup is paid once, and disposes it after the last of them. Tests in one
    /// collection do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("auth service")]
    public class AuthServiceCollection : ICollectionFixture<AuthService>
    {
    }
}
