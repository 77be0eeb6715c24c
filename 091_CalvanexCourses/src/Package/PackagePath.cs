/*
 * Path constants for use inside a package; the root is a slash.
 */
namespace Calvanex.Courses.Package {
	public static class PackagePath {
		public const string Root = "/";
	}
}
