/*
 * Leaf node of the catalogue tree that names one material by its code, area and material type.
 */
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Ccat;

[PublicAPI]
[ProtoContract]
public class SccMaterialBranchDto : SccBranchBaseDto
{
    [ProtoMember(6)]
    public string Code { get; set; }

    [ProtoMember(7)]
    public string Area { get; set; }

    [ProtoMember(8)]
    public MaterialType MaterialType { get; set; }
}
