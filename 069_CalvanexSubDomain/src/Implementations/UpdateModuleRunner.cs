/*
 * Launches the external update module as a separate, windowless process to apply a finished
 * courses update. The executable is chosen once, in the constructor, from the configured
 * JALNOTIXPath folder. Each Update call then starts it with the item's out folder and the
 * requesting user login as arguments, and uses that folder as the working directory.
 */
using System.Diagnostics;
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain.Implementations;

public class UpdateModuleRunner : IUpdateModuleRunner
{
    private readonly ISubConfiguration _configuration;
    private readonly string _runnerPath;

    public UpdateModuleRunner(ISubConfiguration configuration)
    {
        _configuration = configuration;

        var ext = OperatingSystem.IsWindows() ? ".exe" : "";

        string[] possibleNames =
        {
            Path.Combine(_configuration.JALNOTIXPath, $"runner{ext}"),
            Path.Combine(_configuration.JALNOTIXPath, $"Calvanex{ext}")
        };

        // Resolved once at construction, and "runner" wins over "Calvanex". If neither file exists
        // the path is empty, and every later Update call throws.
        _runnerPath = possibleNames.FirstOrDefault(File.Exists) ?? string.Empty;
    }

    public void Update(CoursesUpdateQueueItem coursesUpdateQueueItem)
    {
        // The exception message is the empty path itself, so it carries no detail.
        if (string.IsNullOrEmpty(_runnerPath)) throw new ArgumentException(_runnerPath);

        var startInfo = new ProcessStartInfo
        {
            FileName = Path.GetFullPath(_runnerPath),
            ArgumentList =
            {
                "Update",
                $"/materialsSourse:{Path.GetFullPath(coursesUpdateQueueItem.FetchOutDirectoryPath())}",
                $"/userLoginRequestUpdate:{coursesUpdateQueueItem.UserLoginRequestUpdate}"
            },
            CreateNoWindow = true,
            UseShellExecute = false,
            WorkingDirectory = Path.GetFullPath(_configuration.JALNOTIXPath)
        };
        using var process = new Process {StartInfo = startInfo};

        // Start returns without waiting for the module to exit; disposing the Process object
        // releases only its handle and does not stop the child process.
        process.Start();
    }
}
