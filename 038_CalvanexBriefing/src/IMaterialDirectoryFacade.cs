/*
 * Gives access to the package directory that holds a material.
 */
using Calvanex.Courses.Package;

namespace Calvanex.Briefing
{
    public interface IMaterialDirectoryFacade
    {
        PackageDirectory MaterialDirectory { get; }
    }
}
