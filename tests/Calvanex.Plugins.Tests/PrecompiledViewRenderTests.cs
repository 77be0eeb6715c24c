using System.Collections.Generic;
using Calvanex.Debug.ViewModels;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// A plugin's precompiled view rendered under Mono through the program's view (CalvanexCompiledView,
    /// the type registered under its path), with a view model of the test's own.
    /// </summary>
    [Collection("installed program")]
    public class PrecompiledViewRenderTests
    {
        private readonly InstalledProgram _program;

        public PrecompiledViewRenderTests(InstalledProgram program)
        {
            _program = program;
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var model = new IndexViewModel
            {
                Path = "/debug/<path>",
                Headers = new[] { new KeyValuePair<string, string>("X-Test-Header", "value & more") },
            };

            var html = _program.Render("/Calvanex.Debug/Views/DebugHeaders/Index.aspx", model);

            Assert.Contains("<h1>/debug/&lt;path&gt;</h1>", html);
            Assert.Contains("<th style=\"text-align:left; padding-right: 20px;\">X-Test-Header</th>", html);
            Assert.Contains("<td>value &amp; more</td>", html);
        }
    }
}
