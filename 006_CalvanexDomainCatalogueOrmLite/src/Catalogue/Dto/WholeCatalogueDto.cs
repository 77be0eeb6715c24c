/*
 * Serializable result of building the whole catalogue. It holds the container nodes, a lock flag,
 * course codes without version, and a global course count for profiles.
 */
using System.Runtime.Serialization;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    [DataContract]
    public class WholeCatalogueDto
    {
        [DataMember(Name = "nodes")]
        public IEnumerable<ContainerBranchDto> Nodes { get; set; }
        [DataMember(Name = "locked")]
        public bool IsLocked { get; set; }

        /// <summary>
        /// Clients read this list under the exact key courseCodesWitoutVersion, so changing the
        /// DataMember name changes the wire format.
        /// </summary>
        [DataMember(Name = "courseCodesWitoutVersion")]
        public IEnumerable<string> CourseCodesWitoutVersion { get; set; }

        /// <summary>
        /// Global count of courses for profiles.
        /// </summary>
        [DataMember(Name = "totalProfilesCourseCount")]
        public int TotalProfilesCourseCount { get; set; }
    }
}
