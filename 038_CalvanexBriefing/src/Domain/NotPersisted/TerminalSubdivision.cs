/*
 * Pairs a terminal id with a subdivision id.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class TerminalSubdivision
    {
        public int TerminalId { get; set; }

        public int SubdivisionId { get; set; }
    }
}
