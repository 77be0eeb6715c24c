using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using Calvanex.Core;
using Xunit;

namespace Calvanex.Web.Tests
{
    /// <summary>
    /// The installed program has no distribution info (modules/Calvanex/Calvanex.edi, the vendor's
    /// file, which is not in the repository and is not made): the modules of its Web.config that
    /// serve course material need the distribution's key when they are created, so the program
    /// starts and listens, and answers every request with the runtime error of that refusal.
    /// </summary>
    public class WebStartTests : IClassFixture<WebProgram>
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
    }
}
