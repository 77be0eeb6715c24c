/*
 * Holds one archived appointment: its name and its group chain string.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class ArchiveAppoitmentDto
    {
        public string Name { get; set; }
        public string GroupChain { get; set; }
    }
}
