using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Packages;

[PublicAPI]
public enum PackagePartitionType
{
    /// <summary>
    /// Course is zero, so it is the partition when none is set.
    /// </summary>
    Course,
    Tickets
}

[PublicAPI]
public enum PackageMemberType
{
    File,
    Directory
}
