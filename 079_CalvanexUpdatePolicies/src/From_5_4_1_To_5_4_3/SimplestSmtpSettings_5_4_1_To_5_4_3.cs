/*
 * Two-column view of the SmtpSettings table. It lets the policy set ForAllNodes on the row whose
 * Id matches the stored settings without loading the other columns.
 */
using ServiceStack.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
    [Alias("SmtpSettings")]
    public class SimplestSmtpSettings_5_4_1_To_5_4_3
    {
        [PrimaryKey]
        [AutoIncrement]
        public int Id { get; set; }

        [Required]
        public bool ForAllNodes { get; set; }
    }
}
