using System;
using System.Web;
using Calvanex.Domain.LearningCenter;
using Calvanex.Reporting;
using Calvanex.Service.Implementation;
using JALNOTIX.Core;
using ServiceStack.WebHost.Endpoints;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// Starts 061's CalvanexAppHost in the ASP.NET domain of the test web folder, as the program
    /// does at its start: with the learning-center module's database and report engine (the module as
    /// its factory creates it, the executing module of that domain, on the node the test names in NodeVariable). Registered in
    /// the folder's Web.config before ServiceStack's module.
    /// </summary>
    public class AppHostStarter : IHttpModule
    {
        public const string NodeVariable = "CALVANEX_SERVICES_TESTS_NODE";

        private static readonly object Lock = new object();

        public static IModule CreateModule(string node, ModuleLoadFlags flags = ModuleLoadFlags.Local)
        {
            var parts = node.Split('|');
            return new LearningCenterModuleFactory().CreateModule(new NodeData(Guid.Parse(parts[0]), parts[1], "test"),
                typeof(AppHostStarter).Assembly, flags, ModuleDatabaseProvider.PostgreSql);
        }

        public void Init(HttpApplication application)
        {
            lock (Lock)
            {
                if (AppHostBase.Instance != null)
                    return;
                var module = CreateModule(Environment.GetEnvironmentVariable(NodeVariable), ModuleLoadFlags.Local | ModuleLoadFlags.ExecutingModule);
                new CalvanexAppHost(module.Database, module.Kernel.Resolver.Resolve<IReportEngine>()).Init();
            }
        }

        public void Dispose()
        {
        }
    }
}
