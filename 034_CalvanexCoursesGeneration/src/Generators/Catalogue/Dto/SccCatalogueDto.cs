/*
 * protobuf-net root of a catalogue: a timestamp, the top-level container branches in order, the
 * catalogue's material type and its origin. The constructor starts Branches as an empty list, and
 * member numbers 1 to 4 fix the field layout of stored data.
 */
using Calvanex.Domain.Catalogue;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calvanex.Courses.Generation.Generators.Catalogue.Dto
{
    // The catalogue's origin (Calvanex.Courses names a package's CourseSource of its own).
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;

    [ProtoContract]
    public class SccCatalogueDto
    {
        public SccCatalogueDto()
        {
            this.Branches = new LinkedList<SccContainerBranchDto>();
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
}
