using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Courses.Generation.Generators.Normative.Dto
{
    /// <summary>
    /// Maps the same b_calvanex_doc columns that NormativeSaveProvider reads with plain SQL.
    /// </summary>
    [Alias("b_calvanex_doc")]
    public class Document
    {
        [Alias("ID")]
        [PrimaryKey]
        public Int32 Id { get; set; }
        [Alias("GUID")]
        public Guid UniqueId { get; set; }
        [Alias("CODE")]
        public String Code { get; set; }
        [Alias("NAME")]
        public String Name { get; set; }
    }
}
