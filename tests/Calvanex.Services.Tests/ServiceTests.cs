/*
 * Calls the web services over HTTP on loopback through their XML clients, with the services hosted
 * in process by the platform's HTTP server. xUnit makes a new instance per test, so each test gets
 * its own node and a schema built from the learning-center mappings. It also gets a web folder
 * with the test assemblies in bin, a Web.config carrying the connection string, and a server on a
 * free port. Tests seed data through the module's NHibernate session where needed. Dispose stops
 * the server and drops the schema.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Calvanex.Service.Client;
using Calvanex.Service.Contract.PingService;
using System.Security;
using Calvanex.Domain.LearningCenter;
using Calvanex.Service.Contract.EmployeeService.Exists;
using Calvanex.Service.Contract.EmployeeService.Position;
using Calvanex.Service.Contract.SyncService.Employee;
using Calvanex.Service.Contract.KnowledgeControl.Journal;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core;
using LearningCenterEmployee = Calvanex.Domain.LearningCenter.Entities.Employee;
using LearningCenterProfile = Calvanex.Domain.LearningCenter.Entities.Profile;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using ServiceStack.ServiceClient.Web;
using NHibernate.Tool.hbm2ddl;
using Npgsql;
using Xunit;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// 061's services under /api/ of a web folder served in process by the platform's HTTP server
    /// (ServiceStack's module in Web.config, the AppHost started in the ASP.NET domain), called
    /// through 093's XML clients over HTTP on 127.0.0.1.
    /// </summary>
    public sealed class ServiceTests : IDisposable
    {
        /// <summary>
        /// Also used by ReportingServiceTests. {0} is replaced with the XML-escaped connection
        /// string, and the AppHost module is listed before ServiceStack's, the order in which
        /// ASP.NET initializes them.
        /// </summary>
        internal const string WebConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""applicationSettings"" type=""System.Configuration.ApplicationSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">
      <section name=""JALNOTIX.Core.Properties.Settings"" type=""System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" requirePermission=""false"" />
    </sectionGroup>
  </configSections>
  <applicationSettings>
    <JALNOTIX.Core.Properties.Settings>
      <setting name=""PostgreSqlConnectionString"" serializeAs=""String""><value>{0}</value></setting>
    </JALNOTIX.Core.Properties.Settings>
  </applicationSettings>
  <system.web>
    <compilation debug=""false"" targetFramework=""4.5"" />
    <httpModules>
      <add name=""AppHost"" type=""Calvanex.Services.Tests.AppHostStarter, Calvanex.Services.Tests"" />
      <add name=""ServiceStack"" type=""ServiceStack.WebHost.Endpoints.ServiceStackHttpModule, ServiceStack"" />
    </httpModules>
  </system.web>
</configuration>";

        private readonly IHttpServer _server;
        private readonly string _baseUri;
        private readonly string _schema;
        /// <summary>
        /// Kept so the journal test can write rows through the same module database the schema was
        /// exported from.
        /// </summary>
        private readonly IModule _module;

        public ServiceTests()
        {
            Installation.Ensure();
            // A node (and so a schema) of the test's own, its tables exported from the module's mappings.
            var node = Guid.NewGuid() + "|svc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Environment variables are process-wide, so the in-process server started below sees
            // this node too.
            Environment.SetEnvironmentVariable(AppHostStarter.NodeVariable, node);
            var module = _module = AppHostStarter.CreateModule(node);
            // The name Dispose drops; it comes from the module context, not from the node string.
            _schema = module.Context.Name + "." + module.Context.NodeData.Name;
            // Create(false, true) executes the DDL without printing it.
            new SchemaExport(((LearningCenterModuleDatabaseContext)module.Database).GetConfiguration()).Create(false, true);
            ((ISessionManagerProvider)module.Database).GetSessionManager().Release();

            var app = Path.Combine(Installation.Root, "modules", "ServicesWeb");
            var bin = Path.Combine(app, "bin");
            Directory.CreateDirectory(bin);
            // Every DLL next to the test assembly goes to bin, overwriting copies left by an
            // earlier test.
            foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(typeof(ServiceTests).Assembly.Location), "*.dll"))
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            File.WriteAllText(Path.Combine(app, "Web.config"), WebConfig.Replace("{0}", SecurityElement.Escape(Installation.ConnectionString)));
            var port = Installation.FreePort();
            _server = new PHttpServerFactory().CreateServer("/modules/ServicesWeb", "/");
            // Start must return true; a failed bind fails the test in its constructor.
            Assert.True(_server.Start(IPAddress.Loopback, (ushort)port));
            _baseUri = "http://127.0.0.1:" + port + "/api/";
        }

        public void Dispose()
        {
            _server.Stop();
            using (var connection = new NpgsqlConnection(Installation.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // CASCADE removes the tables with the schema; IF EXISTS keeps Dispose from
                    // failing when creation stopped early.
                    command.CommandText = "DROP SCHEMA IF EXISTS \"" + _schema + "\" CASCADE";
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void Ping_AnswersPong_AndAnyOtherMessageIsRefusedAsABadRequest()
        {
            var client = new PingServiceClient(_baseUri);

            var response = client.Post(new PingRequest { PingMessage = "Ping" });
            Assert.Equal("Pong", response.PingReply);
            // Duration makes the check two-sided: the reply time must lie within five minutes
            // either side of local now.
            Assert.True((DateTime.Now - response.ReplyTime).Duration() < TimeSpan.FromMinutes(5));

            // The message check is case-sensitive: lowercase ping is answered 400 with the
            // service's message.
            var error = Assert.Throws<WebServiceException>(() => client.Post(new PingRequest { PingMessage = "ping" }));
            Assert.Equal(400, error.StatusCode);
            Assert.Contains("Wrong request message", error.ErrorMessage ?? error.Message);
        }
    

        [Fact]
        public void SyncedEmployee_IsStoredOnce_AndThenExists()
        {
            var id = Guid.NewGuid();
            var sync = new SyncEmployeeServiceClient(_baseUri);
            var employees = new EmployeeServiceClient(_baseUri);
            var request = new SyncEmployee
            {
                Employee = new Calvanex.Service.Contract.SyncService.Employee.Employee
                {
                    Id = id, Name = "Ivan", Surname = "Ivanov", ThirdName = "Petrovich", Number = "42", Company = "Plant"
                }
            };

            // The id is new, so it is absent before the first sync.
            Assert.False(employees.Get(new EmployeeExists { EmployeeId = id }).Exists);
            // Posting the same employee twice stores it once: the first answer is Synced, the
            // second AlreadySynced.
            Assert.Equal(EmployeeSyncState.Synced, sync.Post(request).Result);
            Assert.Equal(EmployeeSyncState.AlreadySynced, sync.Post(request).Result);
            Assert.True(employees.Get(new EmployeeExists { EmployeeId = id }).Exists);

            // A position of an employee that is not stored is refused, nothing is written.
            var error = Assert.Throws<WebServiceException>(() => employees.Post(new AddEmployeePosition { EmployeeId = Guid.NewGuid(), Position = "Operator" }));
            // Adding a position for an unknown employee id is answered 500 with the service's
            // message.
            Assert.Equal(500, error.StatusCode);
            Assert.Contains("Employee doesn't exist", error.ErrorMessage ?? error.Message);
        }

        [Fact]
        public void Journal_AnswersPassedKnowledgeControls_DeleteTakesOneOut_AndAnUnknownEmployeeIsRefused()
        {
            var employee = new LearningCenterEmployee { Name = "Ivan", Surname = "Ivanov" };
            var profile = new LearningCenterProfile { Name = "Fire safety" };
            var sessionManager = ((ISessionManagerProvider)_module.Database).GetSessionManager();
            var session = sessionManager.Get();
            session.Save(employee);
            session.Save(profile);
            // Two passed results, from two days ago and one day ago, in that order; the journal is
            // expected to return them in the same order.
            var passed = new[] { DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1) }.Select(date => new ProfileResultSchema
            {
                ConcreteEmployeeId = employee.Id, ConcreteProfileId = profile.Id, DatePassed = date, IsPassed = true, Timestamp = date
            }).ToArray();
            // Save assigns the ids read below, before the flush.
            foreach (var result in passed) session.Save(result);
            // Scheduled, not passed: not in the journal.
            session.Save(new ProfileResultSchema { ConcreteEmployeeId = employee.Id, ConcreteProfileId = profile.Id, NextDate = DateTime.Today, IsTemporary = true, Timestamp = DateTime.Now });
            session.Flush();
            // Flush sends the inserts, and Release gives the session back before the services read
            // the rows over HTTP.
            sessionManager.Release();

            var client = new JournalServiceClient(_baseUri);
            var byEmployee = new JournalData { Filter = new Filter { Employees = new[] { employee.Id } } };
            var records = client.Post(byEmployee).Records;
            // Assert.Equal on sequences checks order too, so the records must come oldest first,
            // and the temporary scheduled row must be absent.
            Assert.Equal(passed.Select(r => r.Id), records.Select(r => r.ProfileResultId));
            Assert.All(records, r => Assert.Equal("Fire safety", r.KnowledgeControlTitle));
            Assert.All(records, r => Assert.Equal(employee.Id, r.Employee.Id));

            // Results come in the order of the requested ids: the first passed result is deleted
            // and the id -1 is not found.
            Assert.Equal(new[] { DeletionResult.Deleted, DeletionResult.NotFound },
                client.Post(new DeleteFromJournal { ProfileResultIds = new[] { passed[0].Id, -1 } }).DeletionResults);
            // Only the second passed result is left afterwards.
            Assert.Equal(new[] { passed[1].Id }, client.Post(byEmployee).Records.Select(r => r.ProfileResultId));

            // Filtering by an employee that is not stored is answered 500 rather than with an
            // empty journal.
            var error = Assert.Throws<WebServiceException>(() => client.Post(new JournalData { Filter = new Filter { Employees = new[] { Guid.NewGuid() } } }));
            Assert.Equal(500, error.StatusCode);
            Assert.Contains("Employee doesn't exist", error.ErrorMessage ?? error.Message);
        }
    }
}
