/*
 * Rewrites file names one character at a time, using a table loaded once from the embedded
 * Naming.xml, where each map element replaces its "when" text with its "then" text. Only the file
 * name changes; the folder and the extension are kept. An optional suffix adds the date captured
 * when the class first loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Calvanex.Courses.Generation
{
	public static class CourseNaming
	{
		/// <summary>
		/// Read once during static initialization, so a long-running process keeps the date of its
		/// first use.
		/// </summary>
		private static string _today = DateTime.Today.ToString("dd.MM.yyyy");
		private static IDictionary<string, string> _substitutions;

		static CourseNaming()
		{
			using(var stream = typeof(CourseNaming).Assembly.GetManifestResourceStream("Calvanex.Courses.Generation.Resources.Naming.xml"))
			{
				var doc = XDocument.Load(stream);
				_substitutions = doc.Root.Elements("map")
					.ToDictionary(k => k.Attribute("when").Value, v => v.Attribute("then").Value, StringComparer.OrdinalIgnoreCase);
			}
		}


		/// <summary>
		/// Lookups ignore case; characters with no mapping pass through unchanged.
		/// </summary>
		private static string Substitute(char c)
		{
			string repl;
			if(_substitutions.TryGetValue(c.ToString(), out repl))
				return repl;
			return c.ToString();
		}


		/// <summary>
		/// Example: "dir/Ab.txt" with a mapping from A to X and appendTimestamp true gives
		/// "dir/Xb_dd.MM.yyyy.txt", where the date placeholder is filled from _today.
		/// </summary>
		public static string ConvertName(string oldName, bool appendTimestamp)
		{
			var dir = Path.GetDirectoryName(oldName);
			var ext = Path.GetExtension(oldName);
			var file = string.Concat(Path.GetFileNameWithoutExtension(oldName).Select(c => Substitute(c)));
			return Path.Combine(dir, appendTimestamp ? $"{file}_{_today}{ext}" : file + ext);
		}
	}
}
