/*
 * Reads a training material row from Materials and exposes it through IMaterialStateDto. It
 * carries the same identity, version, date and file columns as the course shape, but no ticket
 * count, questionnaire flag, or tag and mistake fields.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class SelectTrainingByIdDto : IMaterialStateDto
    {
        public int Id { get; set; }
        public Guid MaterialId { get; set; }
        public int Version { get; set; }
        public string Checksum { get; set; }
        public DateTime DateIssued { get; set; }
        public DateTime UploadDate { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public CourseSource CourseSource { get; set; }
        public int ActivationNumber { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The content flags, question count and creator node are nullable, so rows without them
        /// still map.
        /// </summary>
        public bool? CourseHasScorms { get; set; }
        public bool? CourseHasDocuments { get; set; }
        public bool? CourseHasMultimedia { get; set; }
        public int? CourseQuestionsCount { get; set; }
        public Guid? UserCourseCreatorNodeId { get; set; }
        public bool IsActive { get; set; }
    }
}
