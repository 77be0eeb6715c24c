/*
 * Adds an optional integer range, RangeBegin to RangeEnd, to the journal filter for protocol
 * queries.
 */
namespace Calvanex.Reporting.Entities
{
    public class PreparationJournalProtocolFilter : PreparationJournalFilter
    {
        public int? RangeBegin { set; get; }
        public int? RangeEnd { set; get; }
    }
}
