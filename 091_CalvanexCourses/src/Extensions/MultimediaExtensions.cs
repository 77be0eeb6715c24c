using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Extensions
{
	/// <summary>
	/// Multimedia files of a material package: the extensions that count as multimedia, the
	/// folder the course images and media live in, and lookups over a package directory.
	/// </summary>
	public static class MultimediaExtensions
	{
		public const string courceimagesFolder = "courceimages";
		public const string mp4Extension = ".mp4";
		public const string flvExtension = ".flv";
		public const string mp3Extension = ".mp3";
		public const string wavExtension = ".wav";
		public const string oggExtension = ".ogg";
		public const string swfExtension = ".swf";
		public const string binExtension = ".bin";

		/// <summary>
		/// Whether the given folder of the package (at any depth below it) holds a file with one of
		/// the extensions; false when the folder is absent.
		/// </summary>
		public static bool AnyFilesByExtensions(this PackageDirectory directory, string folder, params string[] extensions)
		{
			var sub = directory.GetDirectory(folder);
			return sub != null && sub.GetAllFilesByExtensions(extensions).Any();
		}

		/// <summary>
		/// Every file below the directory with one of the extensions (ignoring case), keyed by its
		/// path relative to the directory.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, PackageFile>> GetAllFilesByExtensions(this PackageDirectory directory, params string[] extensions)
		{
			foreach (var member in directory.Members)
			{
				if (member is PackageDirectory sub)
				{
					foreach (var entry in sub.GetAllFilesByExtensions(extensions))
						yield return new KeyValuePair<string, PackageFile>(member.Name + "/" + entry.Key, entry.Value);
				}
				else if (member is PackageFile file && extensions.Any(e => member.Name.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
				{
					yield return new KeyValuePair<string, PackageFile>(member.Name, file);
				}
			}
		}
	}
}
