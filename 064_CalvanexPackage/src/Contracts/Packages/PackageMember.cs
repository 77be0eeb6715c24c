/*
 * Base of the package catalogue tree, serialized with protobuf-net. Directories and files are told
 * apart by the ProtoInclude tags 100 and 200.
 */
using ProtoBuf;

namespace Calvanex.Package.Contracts.Packages;

[ProtoContract]
[ProtoInclude(100, typeof(PackageDirectory))]
[ProtoInclude(200, typeof(PackageFile))]
public abstract class PackageMember
{
    [ProtoMember(1)]
    public string Name { get; protected set; }
    /// <summary>
    /// AsReference makes protobuf-net store the parent as a reference to an already written
    /// directory, so the child-to-parent link does not recurse.
    /// </summary>
    [ProtoMember(2, AsReference = true)]
    public PackageDirectory ParentDirectory { get; protected set; }
    public abstract PackageMemberType Type { get; }
    public abstract string Path { get; }
    /// <summary>
    /// Returns only the member's own name, not its path.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }
}
