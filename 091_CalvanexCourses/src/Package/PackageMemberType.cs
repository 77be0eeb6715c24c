/*
 * Tells a package member that is a file from one that is a directory.
 */
namespace Calvanex.Courses.Package {
	public enum PackageMemberType {
		File,
		Directory
	}
}
