using System.Collections.Generic;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Only the scalar fields are copied. nodes and materials stay null until the mapper fills
    /// them.
    /// </summary>
    public class ContainerBranchDtoWithExtendedMaterial
    {
        public int Id { get; set; }
        public string name { get; set; }
        public ICollection<ContainerBranchDtoWithExtendedMaterial> nodes { get; set; }
        public ICollection<MaterialBranchDtoExtended> materials { get; set; }
        public int materialsCount { get; set; }
        public string branchImgClass { get; set; }
        public int? ParentId { get; set; }
        public int Order { get; set; }
        public string IconFileName { get; set; }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="orig">orig object</param>
        public ContainerBranchDtoWithExtendedMaterial(ContainerBranchDto orig)
        {
            // orig must not be null. Order is not copied, so it stays 0.
            Id = orig.Id;
            name = orig.Name;
            materialsCount = orig.MaterialsCount;
            branchImgClass = orig.BranchImgClass;
            ParentId = orig.ParentId;
            IconFileName = orig.IconFileName;
        }
    }
}
