/*
 * Plain data item pairing a source string with a title.
 */
namespace Calvanex.Briefing.Domain.Entities
{
    public class StreamingHeadingListItem
    {
        public string Src { get; set; }
        public string Title { get; set; }
    }
}
