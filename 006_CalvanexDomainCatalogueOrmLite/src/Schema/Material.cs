using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    /// <summary>
    /// One uploaded version of a course, normative or training (MaterialType). Course* and
    /// Normative* columns are filled only for their own kind; the others stay null.
    /// </summary>
    [Alias("Materials")]
    public class Material
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Index]
        public Guid MaterialId { get; set; }

        public MaterialType MaterialType { get; set; }

        public int ActivationNumber { get; set; }

        public string FileName { get; set; }

        public int Version { get; set; }

        public string Checksum { get; set; }

        public DateTime DateIssued { get; set; }

        public DateTime UploadDate { get; set; }

        public CourseSource CourseSource { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int? CourseTicketsCount { get; set; }

        public int? CourseQuestionsCount { get; set; }

        public bool? CourseHasScorms { get; set; }

        public bool? CourseHasDocuments { get; set; }

        public bool? CourseHasMultimedia { get; set; }

        public bool IsQuestionnaire { get; set; }

        public Guid? UserCourseCreatorNodeId { get; set; }

        public int? NormativeQuestionsCount { get; set; }

        public int? NormativeItemsCount { get; set; }
    }
}
