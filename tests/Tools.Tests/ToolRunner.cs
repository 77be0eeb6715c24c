/*
 * Runs a built tool through dotnet, returning its exit code with stdout then stderr, and makes a
 * unique temporary directory.
 */
using System.Diagnostics;

namespace Tools.Tests;

/// <summary>Starts a built console tool (its dll beside the tests) with dotnet, as a user would.</summary>
internal static class ToolRunner
{
    public static (int ExitCode, string Output) Run(string tool, params string[] args)
    {
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, tool + ".dll"));
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        // Both streams are drained concurrently before WaitForExit, so a full pipe buffer cannot
        // stall the child process.
        var output = p.StandardOutput.ReadToEndAsync();
        var error = p.StandardError.ReadToEndAsync();
        p.WaitForExit();
        return (p.ExitCode, output.Result + error.Result);
    }

    public static string TempDir()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call makes a distinct
        // directory.
        var dir = Path.Combine(Path.GetTempPath(), "calvanex-tools-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
