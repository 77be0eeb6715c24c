/*
 * Abstract protobuf base for the catalogue tree's nodes. Its two ProtoInclude tags let a stored
 * node come back as either its container or its material subtype.
 */
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Ccat;

[ProtoContract]
[ProtoInclude(100, typeof(SccContainerBranchDto))]
[ProtoInclude(200, typeof(SccMaterialBranchDto))]
[PublicAPI]
public abstract class SccBranchBaseDto
{
    [ProtoMember(1)]
    public System.Guid UniqueId { get; set; }

    [ProtoMember(2)]
    public string Name { get; set; }

    [ProtoMember(3)]
    public int Order { get; set; }
}
