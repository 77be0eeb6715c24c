/*
 * Runs and stops the nginx instance that lives in one prefix folder. It starts the executable with
 * "-p" set to that folder and sends nginx stop or quit signals. A process counts as part of this
 * instance only if it is named nginx and its executable path contains the configured nginx path.
 * The same filter decides what is killed after a stop signal, and Reload is a forced stop, a 2
 * second pause, then a start.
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
		public bool IsRunninig => Process.GetProcessesByName(ProcessName)
			.Where(IsLocalNginx)
			.Any();

		private static bool IsLocalNginx(Process process)
		{
			try
			{
				// MainModule can throw for processes that cannot be inspected, such as ones that
				// have exited or are denied, and those count as not local.
				return process.MainModule.FileName.Contains(CalvanexPaths.Default.Nginx);
			}
			catch
			{
				return false;
			}
		}

		private const string ProcessName = "nginx";
		private readonly string _executablePath;
		private readonly string _folderPath;

		public NginxProxyServer(string folderPath)
		{
			var executablePath = CalvanexPaths.Default.NginxExe;
			var logsFolder = CalvanexPaths.Default.NginxLogs;
			if (!Directory.Exists(logsFolder))
			{
				Directory.CreateDirectory(logsFolder);
			}
			_folderPath = folderPath;
			// Path.Combine returns NginxExe unchanged if it is rooted, otherwise it joins it to
			// folderPath.
			_executablePath = Path.Combine(folderPath, executablePath);
		}

		public void Start()
		{
			// The launcher handle is disposed at once without waiting, which does not end the
			// process.
			ExecuteCommand(_executablePath, GetPrefix()).Dispose();
		}

		public void Reload()
		{
			Stop(true);
			Thread.Sleep(2000);
			Start();
		}

		public void Stop(bool force = false)
		{
			var args = GetPrefix() + (force ? " -s stop" : " -s quit");
			using (var process = ExecuteCommand(_executablePath, args))
			{
				// The signalling process gets at most 1 second; leftover local processes are then
				// killed either way.
				process.WaitForExit(1000);
			}
			KillAllLocalNginxProcesses();
		}

		private Process ExecuteCommand(string execPath, params string[] args)
		{
			return Process.Start(new ProcessStartInfo(execPath, string.Join(" ", args))
			{
				CreateNoWindow = true,
				UseShellExecute = false,
				WorkingDirectory = _folderPath,
			});
		}

		private string GetPrefix()
		{
			// Quotes keep a folder path containing spaces as a single argument.
			return "-p \"" + _folderPath + "\"";
		}

		private void KillAllLocalNginxProcesses()
		{
			try
			{
				// ToList takes a snapshot first; any exception ends the loop and is swallowed.
				foreach (var process in Process.GetProcessesByName(ProcessName).Where(IsLocalNginx).ToList())
				{
					process.Kill();
					process.WaitForExit(5000);
				}
			}
			catch
			{
			}
		}
	}
}
