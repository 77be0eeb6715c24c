/*
 * Holds a container branch row that OrmLite reads from the Branches table, and also serializes it
 * as a data contract with lowercase JSON names. The [Ignore] members are not columns and are
 * filled after loading. AddNode and AddMaterial create their lists on the first add, so a branch
 * with no children keeps Nodes and Materials null instead of empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// A container branch of the catalogue tree (DefaultCatalogueTreeBuilder): its own Branches
    /// columns, plus the child containers and materials the builder links to it.
    /// </summary>
    [Alias("Branches")]
    [DataContract]
    public class ContainerBranchDto
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "order")]
        public int Order { get; set; }

        [DataMember(Name = "parentId")]
        public int? ParentId { get; set; }

        /// <summary>
        /// This member has no DataMember, so the JSON leaves it out, but OrmLite still maps it as a
        /// column.
        /// </summary>
        public int? UserMaterialBranchCategoryId { get; set; }

        /// <summary>
        /// This key stays capitalized, unlike every other JSON name here.
        /// </summary>
        [Ignore]
        [DataMember(Name = "IconFileName")]
        public string IconFileName { get; set; }

        [Ignore]
        [DataMember(Name = "branchImgClass")]
        public string BranchImgClass { get; set; }

        /// <summary>
        /// Stays 0 until something sets it; nothing in this type computes it.
        /// </summary>
        [Ignore]
        [DataMember(Name = "materialsCount")]
        public int MaterialsCount { get; set; }

        [Ignore]
        [DataMember(Name = "nodes")]
        public ICollection<ContainerBranchDto> Nodes { get; set; }

        [Ignore]
        [DataMember(Name = "materials")]
        public ICollection<MaterialBranchDto> Materials { get; set; }

        public void AddNode(ContainerBranchDto node)
        {
            (Nodes ?? (Nodes = new List<ContainerBranchDto>())).Add(node);
        }

        public void AddMaterial(MaterialBranchDto material)
        {
            (Materials ?? (Materials = new List<MaterialBranchDto>())).Add(material);
        }
    }
}
