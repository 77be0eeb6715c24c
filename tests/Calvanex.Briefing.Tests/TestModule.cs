using JALNOTIX.Core.Web.Mvc;

namespace Calvanex.Briefing.Tests
{
    /// <summary>
    /// The web application type of the briefing module's own assembly (this test assembly stands
    /// in for it; the platform writes its .compiled file for global.asax).
    /// </summary>
    public class BriefingTestApplication : PlatformMvcApplication
    {
    }
}
