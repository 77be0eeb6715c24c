/*
 * Declares a single constant that names the package root as a forward slash.
 */
namespace Calvanex.Courses.Package
{
    public static class PackagePath
    {
        public const string Root = "/";
    }
}
