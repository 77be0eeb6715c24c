using ICSharpCode.SharpZipLib.Zip;

namespace Calvanex.Courses.Generation.Generators.Trainings
{
	/// <summary>
	/// SharpZipLib's FastZip with the two-argument extraction the training writer calls: every entry
	/// of the archive into the target folder.
	/// </summary>
	public class FastZipOverride : FastZip
	{
		public void ExtractZip(string zipFileName, string targetDirectory)
		{
			ExtractZip(zipFileName, targetDirectory, null);
		}
	}
}
