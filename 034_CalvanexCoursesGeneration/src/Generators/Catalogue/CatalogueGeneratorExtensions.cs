/*
 * Runs a CatalogueGenerator on file paths instead of streams. Each source is first copied to a
 * temp file and opened read-only with DeleteOnClose. The output file is created or truncated, and
 * every temp stream is disposed after generation, which deletes the copies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	public static class CatalogueGeneratorExtensions
	{
		public static void Generate(this CatalogueGenerator self, IEnumerable<string> sourceFiles, string destinationFile)
		{
			var toDispose = new Dictionary<string, Stream>();
			using (var outputStream = new FileStream(destinationFile, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				try
				{
					// GetStreams runs inside the try, so streams opened before a failing copy are
					// still registered in toDispose and get closed.
					self.Generate(GetStreams(sourceFiles, toDispose), outputStream);
				}
				finally
				{
					foreach (var stream in toDispose.Values)
					{
						stream.Dispose();
					}
				}
			}
		}

		private static ICollection<Stream> GetStreams(IEnumerable<string> sourceFiles, IDictionary<string, Stream> toDispose)
		{
			var streams = new Collection<Stream>();
			foreach (string originalFile in sourceFiles)
			{
				string tempFileName = TempFileHelper.GetTempFileName();
				// The generator reads the copy, so the original file is neither locked nor deleted
				// by DeleteOnClose.
				File.Copy(originalFile, tempFileName);

				var fs = new FileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.None,
					65536, FileOptions.DeleteOnClose);
				toDispose[tempFileName] = fs;
				streams.Add(fs);
			}
			return streams;
		}
	}
}
