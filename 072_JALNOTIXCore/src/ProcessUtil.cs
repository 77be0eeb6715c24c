using System.Diagnostics;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Runs an external program (the update steps' migration utilities) and hands back its exit
    /// code and what it wrote.
    /// </summary>
    public static class ProcessUtil
    {
        /// <summary>
        /// Without waitForExit the program is left running, and 0 with empty output is returned.
        /// </summary>
        public static int ExecuteProcess(string fileName, string arguments, out string output, out string error, bool waitForExit)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = waitForExit,
                RedirectStandardError = waitForExit
            };
            using (var process = System.Diagnostics.Process.Start(startInfo))
            {
                if (!waitForExit)
                {
                    output = string.Empty;
                    error = string.Empty;
                    return 0;
                }
                var errorTask = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                error = errorTask.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
