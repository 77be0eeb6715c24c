using System.Collections.Generic;
using Calvanex.Domain.Catalogue;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A catalogue as the catalogue generator builds it: its kind, its areas and which areas each
    /// material stands in (the fields of the package's CatalogueStub under the same numbers).
    /// </summary>
    [ProtoContract]
    public class CatalogueDto
    {
        public CatalogueDto()
        {
            Areas = new List<CourseAreaNode>();
            MaterialMembership = new Dictionary<UniqueObject, CourseAreaNodeReference[]>();
        }

        [ProtoMember(1)] public MaterialType CatalogueType { get; set; }

        [ProtoMember(2)] public IDictionary<UniqueObject, CourseAreaNodeReference[]> MaterialMembership { get; set; }

        [ProtoMember(3)] public IList<CourseAreaNode> Areas { get; set; }
    }
}
