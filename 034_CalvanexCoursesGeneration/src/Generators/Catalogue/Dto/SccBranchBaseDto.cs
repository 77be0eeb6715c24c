/*
 * protobuf-net contracts for a catalogue tree, in which a container branch holds sub-nodes that
 * are either containers or material branches. The ProtoInclude tags 100 and 200 and the member
 * numbers identify subtypes and fields in stored data, so they must not change.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calvanex.Courses.Generation.Generators.Catalogue.Dto
{
    [ProtoContract]
    [ProtoInclude(100, typeof(SccContainerBranchDto))]
    [ProtoInclude(200, typeof(SccMaterialBranchDto))]
    public abstract class SccBranchBaseDto
    {
        [ProtoMember(1)]
        public Guid UniqueId { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public int Order { get; set; }
    }

    [ProtoContract]
    public class SccContainerBranchDto : SccBranchBaseDto
    {
        public SccContainerBranchDto()
        {
            // SubNodes starts empty, so a newly built container never has a null list.
            SubNodes = new List<SccBranchBaseDto>();
            
        }

        [ProtoMember(5)]
        public virtual List<SccBranchBaseDto> SubNodes { get; protected set; }
    }
}
