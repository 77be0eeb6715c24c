using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using NHibernate.Tool.hbm2ddl;
using Npgsql;
using Xunit;

namespace Calvanex.Web.Tests
{
    /// <summary>
    /// The web program installed by the layout command and started in this process. It has no
    /// distribution info (modules/Calvanex/Calvanex.edi, the vendor's file, which is not in the
    /// repository and is not made): the modules of its Web.config that serve course material need the
    /// distribution's key when they are created, so the program starts and listens, and answers every
    /// request with the runtime error of that refusal. The installed module's database is exported on
    /// a node (so a schema) of the test's own.
    /// </summary>
    [Collection("web program")]
    public class WebStartTests
    {
        private readonly WebProgram _program;

        public WebStartTests(WebProgram program)
        {
            _program = program;
        }

        [Fact]
        public void Started_ProgramRefusesWatchdogRouteAndApi_WithoutItsDistributionInfo()
        {
            Assert.False(File.Exists(Path.Combine(_program.Root, "modules", "Calvanex", "Calvanex.edi")));

            // The module the installed assembly's factory made, with the materials its SCORM modules read.
            var module = Assert.IsAssignableFrom<CalvanexMaterialsModule>(_program.Module);
            var refusal = Assert.Throws<FileNotFoundException>(() => module.Materials.CourseRepository);
            Assert.Equal("Distribution info file wasn't found", refusal.Message);

            foreach (var request in new[]
            {
                new HttpRequestMessage(HttpMethod.Get, "!/watchdog"),
                new HttpRequestMessage(HttpMethod.Get, "AuthCookieManagerUser/DeleteUserCookie?returnUrl=/"),
                new HttpRequestMessage(HttpMethod.Post, "api/ping")
                {
                    Content = new StringContent("<PingRequest xmlns=\"http://schemas.datacontract.org/2004/07/Calvanex.Service.Contract.PingService\"><PingMessage>Ping</PingMessage></PingRequest>", Encoding.UTF8, "application/xml"),
                },
            })
            {
                var response = _program.Client.SendAsync(request).Result;
                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                Assert.Contains("Runtime Error", response.Content.ReadAsStringAsync().Result);
            }
        }

        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("CALVANEX_TEST_PG")
            ?? "Host=127.0.0.1;Port=5555;Username=postgres;Password=postgres;Database=Calvanex";

        [Fact]
        public void InstalledModule_ExportsItsTables_OnANodeOfItsOwn()
        {
            JALNOTIX.Core.Properties.Settings.Default["PostgreSqlConnectionString"] = ConnectionString;
            var node = new NodeData(Guid.NewGuid(), "w" + Guid.NewGuid().ToString("N").Substring(0, 8), "test");
            var assembly = _program.Module.Context.Assembly;
            var module = (LearningCenterModule)PModule.GetFactoryFor(assembly).CreateModule(node, assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
            var schema = module.Context.Name + "." + node.Name;
            try
            {
                var database = (ModuleDatabaseContextBase)module.Database;
                new SchemaExport(database.GetConfiguration()).Create(false, true);
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT count(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name IN ('setting', 'profile', 'profilecourse', 'employee')";
                        command.Parameters.AddWithValue("schema", schema);
                        Assert.Equal(4L, (long)command.ExecuteScalar());
                    }
                }
            }
            finally
            {
                using (var connection = new NpgsqlConnection(ConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "DROP SCHEMA IF EXISTS \"" + schema + "\" CASCADE";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
