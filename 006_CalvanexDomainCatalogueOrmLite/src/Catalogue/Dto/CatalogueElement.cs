using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// A branch of the subscription catalogue file (CatalogueService): its child branches and
    /// materials, and the counts and image CatalogueService works out after reading it.
    /// </summary>
    [DataContract]
    public class CatalogueElement
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "nodes")]
        public List<CatalogueElement> Nodes { get; set; }

        [DataMember(Name = "materials")]
        public List<CatalogueMaterialElement> Materials { get; set; }

        [DataMember(Name = "materialsCount")]
        public int MaterialsCount { get; set; }

        [DataMember(Name = "branchImgClass")]
        public string BranchImgClass { get; set; }
    }

    /// <summary>
    /// A material of the subscription catalogue file; the fields after CodeWithExtention are
    /// filled by CatalogueService for the subscription page.
    /// </summary>
    [DataContract]
    public class CatalogueMaterialElement
    {
        [DataMember(Name = "courseNumber")]
        public string CourseNumber { get; set; }

        [DataMember(Name = "courseName")]
        public string CourseName { get; set; }

        [DataMember(Name = "pregenerationDate")]
        public string PregenerationDate { get; set; }

        [DataMember(Name = "pregenerationSize")]
        public long? PregenerationSize { get; set; }

        [DataMember(Name = "codeWithExtention")]
        public string CodeWithExtention { get; set; }

        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }

        [DataMember(Name = "canBeEnabled")]
        public bool CanBeEnabled { get; set; }

        [DataMember(Name = "size")]
        public string Size { get; set; }

        [DataMember(Name = "pregenerationDateFormated")]
        public string PregenerationDateFormated { get; set; }

        [DataMember(Name = "downloadDate")]
        public string DownloadDate { get; set; }

        [DataMember(Name = "image")]
        public string Image { get; set; }

        [DataMember(Name = "branchName")]
        public string BranchName { get; set; }
    }
}
