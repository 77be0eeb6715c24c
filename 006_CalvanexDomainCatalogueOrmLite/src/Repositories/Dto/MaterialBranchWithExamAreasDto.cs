/*
 * Reads a branch's unique id, name, code and exam area from Branches; code and area use their full
 * column names, without aliases.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class MaterialBranchWithExamAreasDto
    {
        public Guid UniqueId { get; set; }
        public string Name { get; set; }
        public string MaterialBranchCode { get; set; }
        public string MaterialBranchArea { get; set; }
    }
}
