/*
 * Leaf node of the catalogue tree, serialized as the ProtoInclude 200 subtype; it adds code, area
 * and material type to the base branch fields.
 */
using Calvanex.Domain.Catalogue;
using ProtoBuf;

namespace Calvanex.Courses.Generation.Generators.Catalogue.Dto
{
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
}
