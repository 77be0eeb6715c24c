using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Packages;

[PublicAPI]
public enum PackagePartitionType
{
    /// <summary>
    /// Course is zero, so it is the partition when none is set.
    /// </summary>
    Course,
    Tickets,
    /// <summary>
    /// Names the services use for the same two partitions.
    /// </summary>
    Common = Course,
    Exam = Tickets
}

[PublicAPI]
public enum PackageMemberType
{
    File,
    Directory
}
