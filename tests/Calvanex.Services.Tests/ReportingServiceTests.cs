/*
 * Generates a spreadsheet report through the reporting service's client against an in-process HTTP
 * server. Each test instance gets a node of its own. The node's schema is created from the
 * learning-center mappings, and a Report row and its XML Spreadsheet template are stored for it.
 * The web folder and Web.config are written as ServiceTests writes them, and the server is started
 * on a free port. Dispose stops the server and drops the schema.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Xml.Linq;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using Calvanex.Reporting;
using Calvanex.Reporting.Entities;
using Calvanex.Service.Client;
using Calvanex.Service.Contract.ReportingService;
using JALNOTIX.Core;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using NHibernate.Tool.hbm2ddl;
using Npgsql;
using ServiceStack.ServiceClient.Web;
using Xunit;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// 061's reporting service (POST reports/generate) served in process as in ServiceTests, with the
    /// report engine the learning-center module binds, called through 093's client.
    /// </summary>
    public sealed class ReportingServiceTests : IDisposable
    {
        /// <summary>
        /// The XML Spreadsheet namespace, used both to write the template and to read the generated
        /// rows.
        /// </summary>
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        private readonly IHttpServer _server;
        private readonly string _baseUri;
        private readonly string _schema;

        public ReportingServiceTests()
        {
            Installation.Ensure();
            // A fresh GUID plus an 8-hex-digit suffix gives this test a node name of its own.
            var node = Guid.NewGuid() + "|rep" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Environment.SetEnvironmentVariable(AppHostStarter.NodeVariable, node);
            var module = AppHostStarter.CreateModule(node);
            _schema = module.Context.Name + "." + module.Context.NodeData.Name;
            // Create(false, true) runs the DDL against the database without printing it, building
            // the node's tables.
            new SchemaExport(((LearningCenterModuleDatabaseContext)module.Database).GetConfiguration()).Create(false, true);

            // The node's report: its row and its template in the node's reports folder.
            var sessionManager = ((ISessionManagerProvider)module.Database).GetSessionManager();
            var session = sessionManager.Get();
            // The row's TemplatePath matches the file written below into the node's reports
            // folder, and the request names that same file.
            session.Save(new Report { Guid = Guid.NewGuid(), Name = "Title", TemplatePath = "title.xml", ReportType = ReportType.Report, IsUserTemplate = true });
            session.Flush();
            sessionManager.Release();
            var reports = new CalvanexPaths(PlatformPaths.OfContext(module.Context)).Reports;
            Directory.CreateDirectory(reports);
            // The first row declares @Title with a default and a caption; the second row prints a
            // label and the value. The test expects the declare cell to come out empty.
            File.WriteAllText(Path.Combine(reports, "title.xml"),
                "<?xml version=\"1.0\"?><Workbook xmlns=\"" + Ss + "\" xmlns:ss=\"" + Ss + "\"><Worksheet ss:Name=\"Report\"><Table>"
                + "<Row><Cell><Data ss:Type=\"String\">[declare(@Title|string|'Untitled'|'Title')]</Data></Cell></Row>"
                + "<Row><Cell><Data ss:Type=\"String\">Report:</Data></Cell><Cell><Data ss:Type=\"String\">[value(@Title)]</Data></Cell></Row>"
                + "</Table><WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\"/></Worksheet></Workbook>");

            var app = Path.Combine(Installation.Root, "modules", "ServicesWeb");
            Directory.CreateDirectory(Path.Combine(app, "bin"));
            foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(typeof(ReportingServiceTests).Assembly.Location), "*.dll"))
                File.Copy(dll, Path.Combine(app, "bin", Path.GetFileName(dll)), true);
            // The connection string is XML-escaped because it lands inside a setting element.
            File.WriteAllText(Path.Combine(app, "Web.config"), ServiceTests.WebConfig.Replace("{0}", SecurityElement.Escape(Installation.ConnectionString)));
            var port = Installation.FreePort();
            _server = new PHttpServerFactory().CreateServer("/modules/ServicesWeb", "/");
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
                    // Drops all the test's tables at once; IF EXISTS keeps Dispose from failing
                    // when the schema was never made.
                    command.CommandText = "DROP SCHEMA IF EXISTS \"" + _schema + "\" CASCADE";
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void GenerateReport_FillsTheNodesTemplate_AndAnUnknownReportIsRefused()
        {
            var client = new ReportingServiceClient(_baseUri);

            var output = client.Post(new GenerateReport
            {
                ReportFileName = "title.xml",
                InputValues = new[] { new ReportDto { Name = "Title", Data = new[] { "Quarterly" } } }
            });
            // Reads every Row's cells, with a missing Data element read as an empty string, and
            // keeps rows that have a non-empty cell. With Title set to Quarterly, the declare row
            // yields [""] and is dropped, leaving ["Report:", "Quarterly"].
            var rows = XDocument.Load(output).Descendants(XName.Get("Row", Ss))
                .Select(r => r.Elements(XName.Get("Cell", Ss)).Select(c => (string)c.Element(XName.Get("Data", Ss)) ?? "").ToArray())
                .Where(r => r.Any(c => c != "")).ToArray();
            Assert.Equal(new[] { "Report:", "Quarterly" }, rows.Single());

            // A report name with no template is answered 500 with a not-found message;
            // ErrorMessage is tried first, then the exception's own Message.
            var error = Assert.Throws<WebServiceException>(() => client.Post(new GenerateReport { ReportFileName = "absent.xml", InputValues = new ReportDto[0] }));
            Assert.Equal(500, error.StatusCode);
            Assert.Contains("Report absent.xml not found", error.ErrorMessage ?? error.Message);
        }
    }
}
