/*
 * OrmLite row and data-contract DTO for one material branch. Alias attributes map properties onto
 * Branches columns under different names. DataMember names set the serialized keys. Ignore-marked
 * members are kept out of the table mapping. Members without DataMember, such as Order and the
 * course counters, are still read from columns but are left out of data-contract output. Instances
 * implement IComparable so lists of branches can be sorted.
 */
using System;
using System.Runtime.Serialization;
using ServiceStack.DataAnnotations;
using SSDA = ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    [Alias("Branches")]
    [DataContract]
    public class MaterialBranchDto : IComparable<MaterialBranchDto>
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Read from the MaterialBranchCode column but serialized under the key code.
        /// </summary>
        [Alias("MaterialBranchCode")]
        [DataMember(Name = "code")]
        public string Code { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Read from the Origin column and serialized as source, which is a different member from
        /// CourseSource below.
        /// </summary>
        [Alias("Origin")]
        [DataMember(Name = "source")]
        public string Source { get; set; }

        [DataMember(Name = "guid")]
        public Guid UniqueId { get; set; }

        [DataMember(Name = "file")]
        public string FileName { get; set; }

        /// <summary>
        /// Not a column, so after a read OrmLite leaves it at false and any value comes from code
        /// outside the query.
        /// </summary>
        [SSDA.Ignore]
        [DataMember(Name = "locked")]
        public bool Locked { get; set; }

        [DataMember(Name = "examReadiness")]
        public Entities.Pseudo.ExamReadiness ExamReadiness { get; set; }

        [DataMember(Name = "preparationReadinessPercent")]
        public int? PreparationReadinessPercent { get; set; }

        [DataMember(Name = "examCanBePassedToday")]
        public bool? ExamCanBePassedToday { get; set; }

        [DataMember(Name = "examAvailabilityStatus")]
        public Entities.Pseudo.ExamAvailabilityStatus ExamAvailabilityStatus { get; set; }

        [DataMember(Name = "prepareIsAlwaysAvailable")]
        public bool? PrepareIsAlwaysAvailable { get; set; }

        [DataMember(Name = "isActivationCodeRequired")]
        public bool? IsActivationCodeRequired { get; set; }

        [DataMember(Name = "isUnscheduled")]
        public bool? IsUnscheduled { get; set; }

        [DataMember(Name = "parentid")]
        public int? ParentId { get; set; }

        /// <summary>
        /// Column only: with no DataMember it never appears in serialized output, yet it is the
        /// first sort key in CompareTo.
        /// </summary>
        public int Order { get; set; }

        [Alias("CourseQuestionsCount")]
        [DataMember(Name = "questionsCount")]
        public int? QuestionsCount { get; set; }

        /// <summary>
        /// This and the following Alias members are columns without DataMember, so they are loaded
        /// but not serialized.
        /// </summary>
        [Alias("CourseTicketsCount")]
        public int? TicketsCount { get; set; }

        [Alias("CourseHasScorms")]
        public bool? HasScorms { get; set; }

        [Alias("CourseHasDocuments")]
        public bool? HasDocuments { get; set; }

        [Alias("UserMaterialBranchIsSharedGlobally")]
        public bool? IsSharedGlobally { get; set; }

        [Alias("UserMaterialBranchCreatorNodeId")]
        public Guid? CreatorNodeId { get; set; }

        [DataMember(Name = "IconFileName")]
        public string IconFileName { get; set; }

        [DataMember(Name = "sharingState")]
        public MaterialBranchSharingState SharingState { get; set; }

        [SSDA.Ignore]
        [DataMember(Name = "MaterialBranchArea")]
        public string MaterialBranchArea { get; set; }

        [SSDA.Ignore]
        [DataMember(Name = "IsQuestionnaire")]
        public bool? IsQuestionnaire { get; set; }

        /// <summary>
        /// Neither mapped to a column nor serialized, so it carries values only in memory.
        /// </summary>
        [Ignore]
        public int[] ProfileIds { get; set; }

        [Ignore]
        [DataMember(Name = "StudyTime")]
        public TimeSpan? StudyTime { get; set; }

        [SSDA.Ignore]
        [DataMember(Name = "Source")]
        public CourseSource CourseSource { get; set; }

        /// <summary>
        /// Compares Order first, then Code, then Name, using culture-sensitive String.Compare,
        /// where a null string sorts before any text. Example: two branches with Order 2 and codes
        /// A and B compare negative; if the codes are equal, Name decides.
        /// </summary>
        public int CompareTo(MaterialBranchDto other)
        {
            // Any instance sorts after null, as the IComparable convention requires.
            if (other == null) return 1;
            var cmpOrder = Order.CompareTo(other.Order);
            if (cmpOrder != 0) return cmpOrder;
            var cmpCrsCode = String.Compare(this.Code, other.Code);
            if (cmpCrsCode != 0) return cmpCrsCode;
            return String.Compare(Name, other.Name);
        }
    }
}
