using System.Collections.Concurrent;

namespace Calvanex.Courses.Caching {
	/// <summary>
	/// The saved custom category icons (CustomIconsStore): icon file name to its file on disk,
	/// replaced when an icon of the same name is saved again.
	/// </summary>
	public static class CustomIconsCache {
		private static readonly ConcurrentDictionary<string, string> _icons = new ConcurrentDictionary<string, string>();

		public static void Add(string iconFileName, string filePath) {
			_icons[iconFileName] = filePath;
		}
	}
}
