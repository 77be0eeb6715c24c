/*
 * Insert shape for a course row in Materials, carrying identity, versioning, dates, source, type,
 * file name, content flags, ticket and question counts, creator node and questionnaire flag.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class CreateUserCourseDto
    {
        /// <summary>
        /// Ignore makes OrmLite leave Id out of the column list, so an insert through this type
        /// never writes the key column.
        /// </summary>
        [Ignore]
        public int Id { get; set; }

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
        public string FileName { get; set; }
        public bool CourseHasScorms { get; set; }
        public bool CourseHasDocuments { get; set; }
        /// <summary>
        /// Only this content flag is nullable, so an insert can leave its column null while the
        /// other two flags always write a value.
        /// </summary>
        public bool? CourseHasMultimedia { get; set; }
        public int CourseTicketsCount { get; set; }
        public int CourseQuestionsCount { get; set; }
        public Guid UserCourseCreatorNodeId { get; set; }
        public bool IsQuestionnaire { get; set; }
    }
}
