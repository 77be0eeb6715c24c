/*
 * Runs the proxy executable with the prefix and config arguments plus an optional signal. Start
 * launches it, Stop sends the stop signal to the running instance, and Restart does both in that
 * order with a pause between them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Shared.ProcessManagement.Implementations
{
    /// <summary>
    /// Runs the proxy server of the SDK: the executable nginx-1.10.0/briefing-nginx with that
    /// folder as prefix and its conf/nginx.conf (which names the pid file).
    /// </summary>
    public class NginxLifecycleManager : INginxLifecycleManager
    {
        private const string NginxFolder = "nginx-1.10.0";
        private const string NginxExe = "briefing-nginx";
        private readonly ILogger _log;

        public NginxLifecycleManager(ILogger log)
        {
            _log = log;
        }

        public void Start()
        {
            // The logs folder under the prefix is created first so that nginx has a folder for its
            // logs.
            Directory.CreateDirectory(Path.Combine(GetFolderPath(), "logs"));
            Execute("");
        }

        public void Stop()
        {
            Execute(" -s stop");
        }

        public void Restart()
        {
            Stop();
            // Gives the stopped processes time to release their listening ports.
            Thread.Sleep(2000);
            Start();
        }

        private static string GetFolderPath() => Path.Combine(Directory.GetCurrentDirectory(), NginxFolder);

        private void Execute(string signal)
        {
            string folder = GetFolderPath();
            // With working directory /sdk, the arguments are -p "/sdk/nginx-1.10.0/" -c
            // "/sdk/nginx-1.10.0/conf/nginx.conf", with " -s stop" appended when stopping.
            string args = $"-p \"{folder}/\" -c \"{Path.Combine(folder, "conf", "nginx.conf")}\"" + signal;
            try
            {
                using Process process = Process.Start(new ProcessStartInfo(Path.Combine(folder, NginxExe), args)
                {
                    UseShellExecute = false,
                    WorkingDirectory = folder
                });
                // If nginx has not exited within 10 seconds, reading ExitCode throws and the catch
                // logs it as an error.
                process.WaitForExit(10000);
                _log.LogWarning($"Nginx [{args}] exited with code [{process.ExitCode}].");
            }
            catch (Exception e)
            {
                _log.LogError($"An error has occurred while running nginx [{args}]: [{e.Message}].");
            }
        }
    }
}
