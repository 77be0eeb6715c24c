using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// A node of the downloaded catalogue file (JSON: Name, Nodes, Materials), with the fields
    /// CatalogueService computes for display: the branch image class and the number of materials in
    /// the subtree.
    /// </summary>
    [DataContract]
    public class CatalogueElement
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<CatalogueElement> Nodes { get; set; }

        [DataMember]
        public List<CatalogueMaterialElement> Materials { get; set; }

        [DataMember]
        public string BranchImgClass { get; set; }

        [DataMember]
        public int MaterialsCount { get; set; }
    }

    /// <summary>
    /// A material of the catalogue file (its course code with version and name under the file's
    /// names Code and Name), with the display fields CatalogueService fills: size, dates, whether it
    /// can be (and is) chosen for download, its branch image and name.
    /// </summary>
    [DataContract]
    public class CatalogueMaterialElement
    {
        [DataMember(Name = "Code")]
        public string CourseNumber { get; set; }

        [DataMember(Name = "Name")]
        public string CourseName { get; set; }

        [DataMember]
        public string CodeWithExtention { get; set; }

        [DataMember]
        public string PregenerationDate { get; set; }

        [DataMember]
        public long? PregenerationSize { get; set; }

        [DataMember]
        public string PregenerationDateFormated { get; set; }

        [DataMember]
        public string Size { get; set; }

        [DataMember]
        public string DownloadDate { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public bool CanBeEnabled { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public string BranchName { get; set; }
    }
}
