/*
 * Reads a course row from Materials and exposes it through IMaterialStateDto. Unlike
 * CreateUserCourseDto, the content flags, ticket and question counts and creator node id are
 * nullable here, so rows missing those values still map.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Runtime.Serialization;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class SelectCourseByIdDto : IMaterialStateDto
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
        public bool? CourseHasScorms { get; set; }
        public bool? CourseHasDocuments { get; set; }
        public bool? CourseHasMultimedia { get; set; }
        public int? CourseTicketsCount { get; set; }
        public int? CourseQuestionsCount { get; set; }
        public Guid? UserCourseCreatorNodeId { get; set; }
        public bool IsQuestionnaire { get; set; }

        /// <summary>
        /// TagId and AllowedMistakesCount are marked Ignore, so they are never read from Materials;
        /// the DataMember names fix their serialized names.
        /// </summary>
        [Ignore]
        [DataMember(Name = "TagId")]
        public virtual int? TagId { get; set; }

        [Ignore]
        [DataMember(Name = "AllowedMistakesCount")]
        public virtual int? AllowedMistakesCount { get; set; }
        /// <summary>
        /// Unlike the Ignore-marked IsActive in GetUserCourseFileNameAndVersionDto, this one maps
        /// to a column.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
