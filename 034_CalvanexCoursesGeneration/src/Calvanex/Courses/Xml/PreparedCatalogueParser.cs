/*
 * Reads a form document that lists courses and sub-courses, keeps the selected ones, and matches
 * their codes to package folders under the source directory. Parse builds one
 * PreparedCourseSaveProvider per matching folder, with a destination of the same name under the
 * output directory and a flag for whether its SCORM data may be embedded. All element lookups use
 * the My namespace, and the protected virtual helpers let a subclass change how fields are read or
 * what counts as selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
	public class PreparedCatalogueParser
	{
		private const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06";

		private string _sourceDirectory;
		private string _ourputDirectory;

		public PreparedCatalogueParser(string sourceDirectory, string outputDirectory)
		{
			_sourceDirectory = sourceDirectory;
			_ourputDirectory = outputDirectory;
		}

		/// <summary>
		/// Returns the text of the named child, or null when it is missing or empty;
		/// SingleOrDefault throws if the matching children hold more than one text node.
		/// </summary>
		protected virtual string StringOrNull(XElement element, string name)
		{
			return element.Elements(XName.Get(name, My)).Nodes().OfType<XText>().SingleOrDefault()?.ToString();
		}

		/// <summary>
		/// True only when the text parses as boolean true, case-insensitively; a missing or
		/// unparsable value gives false.
		/// </summary>
		protected virtual bool BoolOrFalse(XElement element, string name)
		{
			var value = element.Elements(XName.Get(name, My)).Nodes().OfType<XText>().SingleOrDefault();
			return value != null && bool.TryParse(value.ToString(), out bool result) && result;
		}

		/// <summary>
		/// Falls back to SubCourseNumber only when CourseNumber has no text at all; a CourseNumber
		/// of only spaces trims to null without trying SubCourseNumber.
		/// </summary>
		protected virtual string GetCourseNumber(XElement element)
		{
			var raw = StringOrNull(element, "CourseNumber") ?? StringOrNull(element, "SubCourseNumber");
			raw = raw?.Trim();
			return string.IsNullOrEmpty(raw) ? null : raw;
		}

		protected virtual bool IsSelected(XElement element)
		{
			return BoolOrFalse(element, "isSelect") || BoolOrFalse(element, "SubisSelect");
		}

		/// <summary>
		/// Embedding is allowed only when course/scorms/data exists and each subfolder either
		/// contains the package's own code in its name or is named after a selected code. Example:
		/// package "A12.etp" with subfolders "A12_main" and "B7", where B7 is selected, gives true;
		/// an unselected "C3" makes it false.
		/// </summary>
		protected virtual bool EmbedScorm(HashSet<string> selectedCodes, string fileName)
		{
			var src = new DirectoryInfo(Path.Combine(_sourceDirectory, fileName, "course", "scorms", "data"));
			return src.Exists && src.GetDirectories().All(d => d.Name.Contains(Path.GetFileNameWithoutExtension(fileName)) || selectedCodes.Contains(d.Name));
		}

		public virtual IEnumerable<PreparedCourseSaveProvider> Parse(string path)
		{
			XDocument customerPackage = XDocument.Load(path);
			var subCourses = customerPackage.Descendants(XName.Get("SubObjectCourses", My)).Elements(XName.Get("SubCourses", My));
			var courses = customerPackage.Descendants(XName.Get("ObjectCourses", My)).Elements(XName.Get("Courses", My));
			var selected = subCourses.Concat(courses).Where(IsSelected);
			var selectedCodes = selected.Select(GetCourseNumber).Where(c => !string.IsNullOrWhiteSpace(c)).ToList();
			var codesCache = new HashSet<string>(selectedCodes);
			// A folder matches when its name without extension equals a selected code, so
			// "A12.etp" and "A12.ecp" both match code A12.
			var packages = Directory.GetDirectories(_sourceDirectory).Select(Path.GetFileName).Where(f => selectedCodes.Contains(Path.GetFileNameWithoutExtension(f))).ToList();
			var except = codesCache.Except(packages.Select(Path.GetFileNameWithoutExtension)).ToList();
			// Aborts if any selected code has no folder, and the message lists the missing codes
			// joined by "; ".
			if(except.Any())
				throw new FileNotFoundException(string.Join("; ", except));
			// Every folder matches some selected code, so more folders than distinct codes means
			// two folders share a code.
			if(codesCache.Count < packages.Count)
				throw new InvalidDataException("Too much files with the same code.");
			return packages.Select(c => new PreparedCourseSaveProvider(Path.Combine(_sourceDirectory, c), Path.Combine(_ourputDirectory, c), EmbedScorm(codesCache, c))).ToList();
		}
	}


	public class PreparedCourseSaveProvider
	{
		public bool IsTraining => SourceDirectory.EndsWith(".etp");

		public PreparedCourseSaveProvider(string sourceDir, string destFile, bool includeScorms)
		{
			IncludeScorms = includeScorms;
			SourceDirectory = sourceDir;
			DestinationFile = destFile;
		}

		public bool IncludeScorms { get; private set; }

		public string SourceDirectory { get; private set; }

		public string DestinationFile { get; private set; }
	}
}
