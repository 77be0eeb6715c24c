/*
 * Controls an nginx process whose files live in one folder, by running its executable with the
 * folder passed as the nginx prefix (-p). Start launches it, and Reload and Stop send it signals
 * through the same executable with -s. Running state is found by process name, not by tracking a
 * started process, so any process with that name counts. Stop both signals the server and then
 * kills whatever is left.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Calvanex.Core;
using Calvanex.ProxyServer.Contracts;

namespace Calvanex.ProxyServer.Nginx
{
    public class NginxProxyServer : IProxyServer
    {
        private const string ProcessName = "briefing-nginx";

        /// <summary>
        /// Built by combining the folder with the executable name from the default path settings,
        /// so the constructor needs no separate executable path.
        /// </summary>
        private readonly string _executablePath;
        private readonly string _folderPath;

        public bool IsRunninig => Process.GetProcessesByName(ProcessName).Any();

        public NginxProxyServer(string folderPath)
        {
            var exeName = CalvanexPaths.Default.NginxExe;

            _folderPath = folderPath;
            _executablePath = Path.Combine(folderPath, exeName);
        }

        public void Start()
        {
            ExecuteCommand(_executablePath, GetPrefix());
        }

        public void Reload()
        {
            var reloadCommand = GetPrefix() + " -s reload";
            ExecuteCommand(_executablePath, reloadCommand);
        }

        public void Stop(bool force = false)
        {
            // With force the fast "stop" signal is sent, otherwise "quit", which lets nginx finish
            // open requests first.
            var quitorkillCmd = GetPrefix() + (force ? " -s stop" : " -s quit");
            ExecuteCommand(_executablePath, quitorkillCmd);

            // Gives the signalled processes time to exit before any survivors are killed below.
            Thread.Sleep(1500);

            foreach (var process in Process.GetProcessesByName(ProcessName))
            {
                try
                {
                    // A failure here, for example a process that exited between the lookup and the
                    // kill, is swallowed so the remaining processes are still handled.
                    process.Kill();
                }
                catch
                {
                    // ignored
                }
            }
        }

        private void ExecuteCommand(string execPath, params string[] args)
        {
            var cmd = String.Join(" ", args);

            // Starts the command without waiting for it to exit, so callers return as soon as the
            // process is launched.
            Process.Start(new ProcessStartInfo(execPath, cmd)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                WorkingDirectory = _folderPath
            });
        }

        private string GetPrefix()
        {
            return $"-p \"{_folderPath}\"";
        }
    }
}
