using System;
using System.IO;
using System.Net;
using Calvanex.Service.Client;
using Calvanex.Service.Contract.PingService;
using JALNOTIX.Core.Web.Hosting;
using JALNOTIX.Core.Web.Hosting.PHttp;
using ServiceStack.ServiceClient.Web;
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
        private const string WebConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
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

        public ServiceTests()
        {
            Installation.Ensure();
            var app = Path.Combine(Installation.Root, "modules", "ServicesWeb");
            var bin = Path.Combine(app, "bin");
            Directory.CreateDirectory(bin);
            foreach (var dll in Directory.GetFiles(Path.GetDirectoryName(typeof(ServiceTests).Assembly.Location), "*.dll"))
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            File.WriteAllText(Path.Combine(app, "Web.config"), WebConfig);
            var port = Installation.FreePort();
            _server = new PHttpServerFactory().CreateServer("/modules/ServicesWeb", "/");
            Assert.True(_server.Start(IPAddress.Loopback, (ushort)port));
            _baseUri = "http://127.0.0.1:" + port + "/api/";
        }

        public void Dispose()
        {
            _server.Stop();
        }

        [Fact]
        public void Ping_AnswersPong_AndAnyOtherMessageIsRefusedAsABadRequest()
        {
            var client = new PingServiceClient(_baseUri);

            var response = client.Post(new PingRequest { PingMessage = "Ping" });
            Assert.Equal("Pong", response.PingReply);
            Assert.True((DateTime.Now - response.ReplyTime).Duration() < TimeSpan.FromMinutes(5));

            var error = Assert.Throws<WebServiceException>(() => client.Post(new PingRequest { PingMessage = "ping" }));
            Assert.Equal(400, error.StatusCode);
            Assert.Contains("Wrong request message", error.ErrorMessage ?? error.Message);
        }
    }
}
