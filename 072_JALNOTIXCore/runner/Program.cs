using System;
using System.IO;
using JALNOTIX.Core;

namespace JALNOTIX.Core.Runner
{
    /// <summary>
    /// The managed launcher: passes its command line to the platform. The installation root is
    /// the launcher's folder unless JALNOTIX_ROOT names another; it is handed on to the ASP.NET
    /// domain and to the node processes through that variable.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable(PlatformPaths.RootVariable)))
                Environment.SetEnvironmentVariable(PlatformPaths.RootVariable, Path.GetDirectoryName(typeof(Program).Assembly.Location));
            var log = Logging.Log.CreateLogger("platform");
            Platform.Execute(args, message => log.Error(message), ConsoleAllocation.SupportedByDefault);
            return Environment.ExitCode;
        }
    }
}
