/*
 * Reads GeneratedByUserMaterialPercents rows: a material's Guid, the percent assigned to it, and
 * that material's checksum and version.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("GeneratedByUserMaterialPercents")]
    public class GetDistributionOfBranchDto
    {
        public Guid MaterialId { get; set; }
        public double Percent { get; set; }
        public string MaterialChecksum { get; set; }
        public int MaterialVersion { get; set; }
    }
}
