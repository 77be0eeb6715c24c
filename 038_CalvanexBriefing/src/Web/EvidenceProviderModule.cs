/*
 * Serves evidence files for URLs under !/evidence/ as read-only streams. The files are opened with
 * ReadWrite sharing, so other writers can keep them open. GetFullPath confines requested paths to
 * the evidence directory.
 */
using System;
using System.Web;

namespace Calvanex.Briefing.Web
{
	public class EvidenceProviderModule : SystemHttpModule<EvidenceFileHandler>
	{
		public EvidenceProviderModule()
			: base("evidence")
		{
		}
	}

	public class EvidenceFileHandler : SystemFileHandlerBase
	{
		public EvidenceFileHandler()
			: base("^/?!/evidence/(?<path>.+)")
		{
		}
		protected override DateTime GetLastModified(string path)
		{
			// A null path reports MinValue; a path to no file gets FileInfo's fixed default time
			// instead of an error.
			if (path == null) return DateTime.MinValue;
			var file = new System.IO.FileInfo(path);
			return file.LastWriteTime;
		}

		protected override System.IO.Stream GetStream(string path)
		{
			if (!System.IO.File.Exists(path)) return null;
			return System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read,
				System.IO.FileShare.ReadWrite);
		}

		/// <summary>
		/// Resolves the partial path against the evidence base, or the working directory when none
		/// is set. Anything resolving outside the base returns null, e.g. "../x" from base C:\ev
		/// gives C:\x and fails the check.
		/// </summary>
		protected override string GetFullPath(string partialPath)
		{
			var basePath = System.IO.Path.GetFullPath(
				string.IsNullOrEmpty(BriefingPaths.Evidences) ? "." : BriefingPaths.Evidences);
			// The trailing separator stops a sibling such as C:\ev2 from passing a prefix test
			// against C:\ev.
			var baseWithSeparator = basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
				? basePath
				: basePath + System.IO.Path.DirectorySeparatorChar;
			var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, partialPath));

			if (!fullPath.StartsWith(baseWithSeparator, StringComparison.OrdinalIgnoreCase))
				return null;

			return fullPath;
		}
	}
}
