using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    public class PlatformStartTests
    {
        public PlatformStartTests()
        {
            Installation.Ensure();
        }

        [Fact]
        public void Execute_LoadsTheModuleFromItsFolderAndRunsItsRunnerOnTheNamedNode()
        {
            Platform.Execute(new[] { Installation.ModuleName, "/provider:PostgreSql", "/node:n1", "/debug:true" }, m => { }, ConsoleAllocation.SupportedByDefault);

            var run = (object[])AppDomain.CurrentDomain.GetData(TestModuleRunner.RunKey);
            Assert.NotNull(run);
            var module = (IModule)run[0];
            var args = (IDictionary<string, string>)run[1];
            Assert.Same(PContext.ExecutingModule, module);
            Assert.Equal(Installation.ModuleName, module.Context.Name);
            Assert.Equal("n1", module.Context.NodeData.Name);
            Assert.Equal(ModuleDatabaseProvider.PostgreSql, module.Context.DatabaseProvider);
            Assert.True(module.Context.Flags.HasFlag(ModuleLoadFlags.ExecutingModule));
            Assert.True(module.Context.Flags.HasFlag(ModuleLoadFlags.LoadInDebugMode));
            Assert.Equal(Path.Combine(Installation.Root, "modules", Installation.ModuleName), module.Context.Location);
            Assert.Equal("n1", args["node"]);
            Assert.Same(module, LocalContext.LoadedModules[Installation.ModuleName]);
            // The module's own manifest is its kernel.
            Assert.IsType<FixedClock>(module.Kernel.Resolver.Resolve(typeof(IClock)));
        }

        [Fact]
        public void Execute_WithAModuleThatIsNotInstalled_PrintsThePlatformsErrorAndSetsExitCode()
        {
            var logged = new List<string>();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Platform.Execute(new[] { "NoSuchModule", "/a:1", "/a:2", "/b:3" }, logged.Add, ConsoleAllocation.SupportedByDefault);
            }
            finally
            {
                Console.SetOut(console);
                Environment.ExitCode = 0;
            }
            Assert.Equal(new[] { "Module \"NoSuchModule\" not found or corrupted." }, logged);
            Assert.Contains("Module \"NoSuchModule\" not found or corrupted.", output.ToString());
            // A key given twice with different values is dropped.
            Assert.Equal(new Dictionary<string, string> { { "b", "3" } }, PContext.ExecutingModuleParams);
        }
    }
}
