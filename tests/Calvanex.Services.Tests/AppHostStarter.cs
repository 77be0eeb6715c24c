using System;
using System.Web;
using Calvanex.Domain.LearningCenter;
using Calvanex.Service.Implementation;
using JALNOTIX.Core;
using ServiceStack.WebHost.Endpoints;

namespace Calvanex.Services.Tests
{
    /// <summary>
    /// Starts 061's CalvanexAppHost in the ASP.NET domain of the test web folder, as the program
    /// does at its start: with the learning-center module's database (the module as its factory
    /// creates it, on the node the test names in NodeVariable) and no report engine. Registered in
    /// the folder's Web.config before ServiceStack's module.
    /// </summary>
    public class AppHostStarter : IHttpModule
    {
        public const string NodeVariable = "CALVANEX_SERVICES_TESTS_NODE";

        private static readonly object Lock = new object();

        public static IModule CreateModule(string node)
        {
            var parts = node.Split('|');
            return new LearningCenterModuleFactory().CreateModule(new NodeData(Guid.Parse(parts[0]), parts[1], "test"),
                typeof(AppHostStarter).Assembly, ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);
        }

        public void Init(HttpApplication application)
        {
            lock (Lock)
            {
                if (AppHostBase.Instance != null)
                    return;
                new CalvanexAppHost(CreateModule(Environment.GetEnvironmentVariable(NodeVariable)).Database, null).Init();
            }
        }

        public void Dispose()
        {
        }
    }
}
