/*
 * Searches the test LDAP directory for users through a real Calvanex.Auth process, which
 * AuthServiceFixture starts once for the test class and kills after it. The fixture finds the
 * built service by climbing up from the test assembly's folder and writes a free loopback port
 * into Calvanex.Core's settings. It then runs Platform.Execute for this assembly on node ldap,
 * starts the service in a folder of its own, and polls its watchdog until it answers. The test
 * searches twice, once with the right reader password and once with a wrong one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Ldap;
using JALNOTIX.Core;
using Xunit;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// This assembly's module runner: the LDAP tests run on a node of their own, so the test
    /// assembly is the executing module (042 names the executing node in every request).
    /// </summary>
    public class TestModuleRunner : IModuleRunner
    {
        /// <summary>
        /// Has an empty body, so running this assembly as a module does nothing by itself.
        /// </summary>
        public void Run(IModule module, IDictionary<string, string> moduleParams)
        {
        }
    }

    /// <summary>
    /// Calvanex.Auth as its users start it (`dotnet Calvanex.Auth.dll`, a folder of its own with its
    /// appsettings.json, a free port; no Calvanex.edi, so it listens only after about five minutes),
    /// against the test slapd (.ci/start-service-slapd, port CALVANEX_SLAPD_PORT or 3389).
    /// </summary>
    public sealed class AuthServiceFixture : IDisposable
    {
        private readonly Process _process;

        public AuthServiceFixture()
        {
            Installation.Ensure();
            // Climbs one folder at a time; at the file-system root GetDirectoryName returns null
            // and the loop stops.
            var repo = Path.GetDirectoryName(typeof(AuthServiceFixture).Assembly.Location);
            while (repo != null && !Directory.Exists(Path.Combine(repo, "036_CalvanexAuth")))
                repo = Path.GetDirectoryName(repo);
            // With repo null the path stays relative to the working directory, and copying
            // log4net.config below then throws.
            var serviceDll = Path.Combine(repo ?? "", "036_CalvanexAuth", "bin", "Debug", "net10.0", "Calvanex.Auth.dll");
            Port = Installation.FreePort();
            // The program's settings and start are internal to their assemblies: reached as the
            // launcher reaches them, by the same members.
            var settings = typeof(Calvanex.Core.CalvanexPaths).Assembly.GetType("Calvanex.Core.Properties.Settings");
            var defaults = (System.Configuration.SettingsBase)settings.GetProperty("Default").GetValue(null, null);
            // Stored as ushort, the type this setting takes; SettingsBase rejects a value whose
            // type differs from the property's.
            defaults["CalvanexAuthMicroservicePort"] = (ushort)Port;
            // Calls the non-public static Execute overload, found by its exact parameter types, as
            // a command line would: this assembly as module, the PostgreSql provider, node ldap,
            // and a callback that drops every message.
            typeof(Platform).GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Static, null,
                    new[] { typeof(string[]), typeof(Action<string>), typeof(ConsoleAllocation) }, null)
                .Invoke(null, new object[] { new[] { Installation.ModuleName, "/provider:PostgreSql", "/node:ldap" }, (Action<string>)(m => { }), ConsoleAllocation.SupportedByDefault });
            var folder = Path.Combine(Installation.Root, "auth");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Path.GetDirectoryName(serviceDll), "log4net.config"), Path.Combine(folder, "log4net.config"));
            // URLS binds the service to the chosen port. CalvanexEdiPath names a Calvanex.edi in
            // this folder that is never written here, which is the case the class summary gives
            // for the minutes-long start.
            File.WriteAllText(Path.Combine(folder, "appsettings.json"),
                "{\"URLS\":\"http://127.0.0.1:" + Port + "\",\"ConnectionStrings\":{\"DefaultConnection\":\"" + Installation.ConnectionString
                + "\"},\"LdapNestedGroupMembershipModifier\":\"\",\"RetryLdapOperationCount\":2,\"CalvanexEdiPath\":\""
                + Path.Combine(folder, "Calvanex.edi") + "\"}");
            // UseShellExecute must be false for standard output and error to be redirected;
            // appsettings.json is read from the content root, which defaults to this working
            // directory.
            _process = Process.Start(new ProcessStartInfo("dotnet", "\"" + serviceDll + "\"")
            {
                WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            _process.OutputDataReceived += (s, e) => { };
            _process.ErrorDataReceived += (s, e) => { };
            // Reading both redirected streams asynchronously keeps their pipes drained, so the
            // child does not block on a full buffer while the loop waits.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Eight minutes covers the roughly five-minute delay before the service listens.
            var deadline = DateTime.UtcNow.AddMinutes(8);
            while (true)
            {
                try
                {
                    // A refused connection or an error status raises WebException; any successful
                    // answer ends the wait.
                    using (var client = new WebClient())
                        client.DownloadString("http://127.0.0.1:" + Port + "/!/watchdog");
                    break;
                }
                catch (WebException)
                {
                }
                if (_process.HasExited || DateTime.UtcNow > deadline)
                {
                    // A constructor that throws leaves xUnit no fixture to dispose, so the process
                    // is killed here first.
                    Dispose();
                    throw new InvalidOperationException("Calvanex.Auth did not start");
                }
                Thread.Sleep(1000);
            }

        }

        public int Port { get; }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // is ignored.
            try { _process.Kill(); } catch (InvalidOperationException) { }
            _process.WaitForExit(10000);
        }
    }

    /// <summary>
    /// 042's directory user searches as the program makes them: the scheme (055) in the request
    /// to Calvanex.Auth, the users' claims mapped back onto employees by the scheme's fields.
    /// </summary>
    public class LdapTests : IClassFixture<AuthServiceFixture>
    {
        /// <summary>
        /// Read once; a non-numeric CALVANEX_SLAPD_PORT makes the type initializer throw.
        /// </summary>
        private static readonly int LdapPort = int.Parse(Environment.GetEnvironmentVariable("CALVANEX_SLAPD_PORT") ?? "3389");

        /// <summary>
        /// Taking the fixture is what makes xUnit start the service before any test of the class;
        /// the instance is not kept.
        /// </summary>
        public LdapTests(AuthServiceFixture auth)
        {
        }

        /// <summary>
        /// The field names name LDAP attributes, e.g. uid for Login, mail for Email and
        /// employeeNumber for Number, as the asserts below check; readerPassword is the bind
        /// password of the reader DN.
        /// </summary>
        private static LdapAuthScheme Scheme(string readerPassword)
        {
            return new LdapAuthScheme
            {
                AuthProvider = AuthProvider.AD,
                Name = "test directory",
                ServerName = "127.0.0.1",
                ServerPort = LdapPort,
                BaseDN = "dc=calvanex,dc=test",
                Login = "cn=calvanex-reader,ou=services,dc=calvanex,dc=test",
                PlainPassword = readerPassword,
                ObjectGuidField = "objectGUID",
                LoginField = "uid",
                FullNameField = "cn",
                IsLockedField = "userAccountControl",
                EmailField = "mail",
                NumberField = "employeeNumber",
                IsEnabled = true,
                ImportOnlyActiveUsers = true
            };
        }

        [Fact]
        public void VirtualSearch_FindsTheActiveDirectoryUsersAsEmployees_AndAWrongReaderPasswordFindsNone()
        {
            var result = new DefaultLdapUsersVirtualSearcher().Search(Scheme("Reader-pass-1"), false, 10);

            Assert.Null(result.Error);
            var alice = Assert.Single(result.Users, e => e.Login == "alice");
            Assert.Equal("Alice", alice.Surname);
            Assert.Equal("Smith", alice.Name);
            Assert.Equal("alice@calvanex.test", alice.Email);
            Assert.Equal("1101", alice.Number);
            Assert.NotEqual(Guid.Empty, alice.Id);
            Assert.Contains(result.Users, e => e.Login == "bob");
            Assert.DoesNotContain(result.Users, e => e.Login == "carol");

            // A failed bind comes back in the result, with no users and a non-null Error, rather
            // than as an exception.
            var refused = new DefaultLdapUsersVirtualSearcher().Search(Scheme("wrong password"), false, 10);
            Assert.Empty(refused.Users);
            Assert.NotNull(refused.Error);
        }
    }
}
