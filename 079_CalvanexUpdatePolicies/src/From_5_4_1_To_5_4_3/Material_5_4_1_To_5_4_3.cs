/*
 * OrmLite mapping of the Materials table as it stands for this update. The policy loads all rows,
 * keeps those whose CourseHasScorms is true, opens the course package named by FileName, and
 * writes the recomputed CourseHasMultimedia back through an update by primary key.
 */
namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
    using System;
    using Calvanex.Domain.Catalogue;
    using ServiceStack.DataAnnotations;

    [Alias("Materials")]
    public class Material_5_4_1_To_5_4_3
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        [Index]
        public Guid MaterialId { get; set; }

        public int Version { get; set; }

        public string Checksum { get; set; }

        public DateTime DateIssued { get; set; }

        public DateTime UploadDate { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public CourseSource CourseSource { get; set; }

        public MaterialType MaterialType { get; set; }

        public int ActivationNumber { get; set; }

        /// <summary>
        /// FileName is joined to the courses folder to locate the material's package, and the
        /// unique index gives each material its own file.
        /// </summary>
        [Index(Unique = true)]
        public string FileName { get; set; }

        /// <summary>
        /// These flags are nullable, so null means not yet known; the policy treats a null
        /// CourseHasScorms the same as false and skips the row.
        /// </summary>
        public bool? CourseHasScorms { get; set; }

        public bool? CourseHasMultimedia { get; set; }

        public bool? CourseHasDocuments { get; set; }

        public int? CourseTicketsCount { get; set; }

        public int? CourseQuestionsCount { get; set; }

        public int? NormativeQuestionsCount { get; set; }

        public int? NormativeItemsCount { get; set; }

        public Guid? UserCourseCreatorNodeId { get; set; }

        public bool IsQuestionnaire { get; set; }
    }
}
