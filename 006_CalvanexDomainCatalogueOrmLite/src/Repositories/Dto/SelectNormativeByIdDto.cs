/*
 * Reads a normative material row from Materials with its identity, versioning, dates, source and
 * file columns plus item and question counts, exposing it through IMaterialStateDto.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class SelectNormativeByIdDto : IMaterialStateDto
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
        /// Both counts are plain int, where the course and training shapes use nullable counts.
        /// </summary>
        public int NormativeItemsCount { get; set; }
        public int NormativeQuestionsCount { get; set; }
        public bool IsActive { get; set; }
    }
}
