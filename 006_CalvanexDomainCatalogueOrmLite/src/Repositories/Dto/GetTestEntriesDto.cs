/*
 * Row shape aliased to GeneratedByUserMaterialPercents that carries a material's identity, creator
 * node, code, name, origin, file name, percent, on/off and sharing flags, checksum, version, key
 * and question count.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("GeneratedByUserMaterialPercents")]
    public class GetTestEntriesDto
    {
        public Guid UniqueId { get; set; }
        public Guid CreatorNodeId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public CourseSource Origin { get; set; }
        public string FileName { get; set; }
        public double Percent { get; set; }
        public bool IsTurnedOn { get; set; }
        /// <summary>
        /// IsShared is nullable, so a row with no value maps to null rather than false.
        /// </summary>
        public bool? IsShared { get; set; }
        public string Checksum { get; set; }
        public int Version { get; set; }
        public int Id { get; set; }
        public int QuestionsCount { get; set; }
    }
}
