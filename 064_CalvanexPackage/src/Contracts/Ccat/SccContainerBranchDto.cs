/*
 * Container node of the catalogue tree. SubNodes is typed as the base class, so it can hold
 * containers and materials together and nest to any depth.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Ccat;

/// <summary>
///     Groups one or more catalogues.
/// </summary>
[ProtoContract]
[PublicAPI]
public class SccContainerBranchDto : SccBranchBaseDto
{
    public SccContainerBranchDto()
    {
        SubNodes = new List<SccBranchBaseDto>();
    }
    
    [ProtoMember(5)]
    public List<SccBranchBaseDto> SubNodes { get; set; }
}
