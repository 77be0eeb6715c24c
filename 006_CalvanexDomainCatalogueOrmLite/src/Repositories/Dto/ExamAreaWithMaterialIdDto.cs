/*
 * Pairs an exam area code with a material's Guid in query results.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class ExamAreaWithMaterialIdDto
    {
        public string ExamAreaCode { get; set; }
        public Guid MaterialId { get; set; }
    }
}
