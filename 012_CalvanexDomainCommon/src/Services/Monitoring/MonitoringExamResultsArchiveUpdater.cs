using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calvanex.Domain.Common.Services.Monitoring
{
	/// <summary>
	/// Updates monitoring exam results archives for each node.
	/// </summary>
	public class MonitoringExamResultsArchiveUpdater
		: IMonitoringExamResultsArchiveUpdater
	{
		private readonly INodesRepository _nodesRepository;

		public MonitoringExamResultsArchiveUpdater(INodesRepository nodesRepository)
		{
			if (nodesRepository == null)
			{
				throw new NullReferenceException(nameof(nodesRepository));
			}

			_nodesRepository = nodesRepository;
		}

		/// <summary>
		/// Starts updating in the begin of main Calvanex process.
		/// </summary>
		public void Update()
		{
			lock (_lock)
			{
				if (_isStarted)
				{
					return;
				}
				else
				{
					_isStarted = true;
				}
			}

			try
			{
			// Calvanex root
			var path = PlatformPaths.Default.Root;

			var nodes = _nodesRepository.GetAll().ToDictionary(
				k => !String.IsNullOrWhiteSpace(k.Name) ? k.Name : "(default)",
				v => !String.IsNullOrWhiteSpace(v.Name) ? PlatformPaths.OfNode(v.Name).Data : PlatformPaths.Default.Data
			);

			foreach (var node in nodes)
			{
				if (!Directory.Exists(node.Value))
				{
					Directory.CreateDirectory(node.Value);
				}
				using (var process = StartModuleInNewProcess(
					path,
					"Calvanex.Monitoring.Exam.Scheduler /dataPath:\"" + EscapeArgument(node.Value) + "\" /nodeName:\"Calvanex" + (node.Key != "(default)" ? ("." + EscapeArgument(node.Key)) : "") + "\""
				))
				{
					process.WaitForExit();
				}
			}
			}
			finally
			{

			lock (_lock)
			{
				_isStarted = false;
			}
			}
		}

		/// <summary>
		/// Escapes a value placed inside a quoted command line argument.
		/// </summary>
		private static string EscapeArgument(string value)
		{
			var escaped = Regex.Replace(value, "(\\\\*)\"", "$1$1\\\"");
			return Regex.Replace(escaped, "(\\\\+)$", "$1$1");
		}

		private static Process StartModuleInNewProcess(string path, string args)
		{
			var startInfo = new ProcessStartInfo(
				new[] {
					Path.Combine(path, "runner"),
					Path.Combine(path, "Calvanex")
				}.FirstOrDefault(f => File.Exists(f) || File.Exists(f + ".exe")),
				args
			) {
				CreateNoWindow = true,
				UseShellExecute = false
			};

			var process = new Process {StartInfo = startInfo};
			process.Start();

			return process;
		}

		/// <summary>
		/// This updater should be startet only one time per Calvanex process.
		/// It is not good behaviour for service.
		/// </summary>
		private static bool _isStarted = false;

		private static readonly object _lock = new object();
	}
}
