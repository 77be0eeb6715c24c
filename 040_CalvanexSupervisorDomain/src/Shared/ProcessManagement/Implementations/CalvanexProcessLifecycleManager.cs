/*
 * Builds a ProcessStartInfo for a node, launches it without the shell and returns the Process to
 * CalvanexProcess.Start. That method keeps the previous Process when null comes back. Stopping
 * kills the process tree of whatever Process the node holds.
 */
using System;
using System.Diagnostics;
using System.IO;

using Calvanex.Supervisor.Domain.Entities;

using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Shared.ProcessManagement.Implementations
{
    /// <summary>
    /// Starts and stops the OS processes of the nodes. Paths are relative to the working
    /// directory (the SDK directory). A microservice runs its executable from its own folder; a
    /// node of the Nodes table runs as "runner Calvanex /port:P [/node:NAME]" from the SDK
    /// directory.
    /// </summary>
    public class CalvanexProcessLifecycleManager : ICalvanexProcessLifecycleManager
    {
        /// <summary>
        /// A node with this name is started without a /node argument.
        /// </summary>
        private const string DefaultNodeName = "(default)";
        private const string NodeRunner = "runner";
        private readonly ILogger _log;

        public CalvanexProcessLifecycleManager(ILogger log)
        {
            _log = log;
        }

        public Process Start(CalvanexProcess process)
        {
            ProcessStartInfo startInfo;
            if (process is CalvanexMicroserviceProcess microservice)
            {
                // GetFullPath resolves the relative path against the current directory, so the
                // supervisor has to run from the SDK directory to find the executable.
                string exePath = Path.GetFullPath(microservice.ExePath);
                startInfo = new ProcessStartInfo(exePath) { WorkingDirectory = Path.GetDirectoryName(exePath) };
            }
            else
            {
                // With Port 8080 and Name "east", the arguments are "Calvanex /port:8080
                // /node:east". For the default node they are just "Calvanex /port:8080".
                string args = $"Calvanex /port:{process.Port}" + (process.Name == DefaultNodeName ? "" : $" /node:{process.Name}");
                startInfo = new ProcessStartInfo(Path.GetFullPath(NodeRunner), args) { WorkingDirectory = Directory.GetCurrentDirectory() };
            }

            // Starting the executable directly, not through the shell, gives back a Process object
            // that can be tracked and killed.
            startInfo.UseShellExecute = false;

            try
            {
                Process started = Process.Start(startInfo);
                _log.LogWarning($"Process [{process.Id}, {process.Name}, {process.Port}] has been started: [{startInfo.FileName} {startInfo.Arguments}], pid [{started?.Id}].");
                return started;
            }
            catch (Exception e)
            {
                // A failed launch, such as a missing executable, is logged and gives null instead
                // of throwing.
                _log.LogError($"Failed to start process [{process.Id}, {process.Name}, {process.Port}] from [{startInfo.FileName}]: [{e.Message}].");
                return null;
            }
        }

        public void Stop(CalvanexProcess process)
        {
            // Only the Process kept from the last successful start is stopped. A node that was
            // never started has none, and the method returns at once.
            Process osProcess = process.Process;
            if (osProcess == null)
            {
                return;
            }

            try
            {
                if (!osProcess.HasExited)
                {
                    // Kill(true) ends the child processes too; WaitForExit then waits at most 10
                    // seconds.
                    osProcess.Kill(true);
                    osProcess.WaitForExit(10000);
                }
            }
            catch (Exception e)
            {
                // Errors, such as the process exiting between the check and the kill, are logged
                // and not rethrown.
                _log.LogError($"Failed to stop process [{process.Id}, {process.Name}, {process.Port}]: [{e.Message}].");
            }
        }
    }
}
