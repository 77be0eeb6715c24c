/*
 * Protobuf root of a catalogue: a timestamp, a material type, an origin and the top-level
 * container branches. The constructor starts the branch list empty, so callers can append to it
 * without a null check.
 */
using Calvanex.Package.Contracts.Courses;
using JetBrains.Annotations;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calvanex.Package.Contracts.Ccat;

[PublicAPI]
[ProtoContract]
public class SccCatalogueDto
{
    public SccCatalogueDto()
    {
        Branches = new LinkedList<SccContainerBranchDto>();
    }

    [ProtoMember(1)]
    public DateTime Timestamp { get; set; }

    [ProtoMember(2)] 
    public LinkedList<SccContainerBranchDto> Branches { get; set; }

    [ProtoMember(3)]
    public MaterialType CatalogueType { get; set; }

    [ProtoMember(4)]
    public CourseSource Origin { get; set; }
}
