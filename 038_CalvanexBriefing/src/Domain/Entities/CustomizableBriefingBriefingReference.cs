/*
 * Links a customizable briefing to a briefing by their ids and marks the months in which the link
 * applies.
 */
namespace Calvanex.Briefing.Domain.Entities
{
    public class CustomizableBriefingBriefingReference
    {
        public int CustomizableBriefingId { get; set; }
        public int BriefingId { get; set; }

        /// <summary>
        /// One flag per calendar month, January through December. A true flag marks that month as
        /// selected for this link.
        /// </summary>
        public bool January { get; set; }
        public bool February { get; set; }
        public bool March { get; set; }
        public bool April { get; set; }
        public bool May { get; set; }
        public bool June { get; set; }
        public bool July { get; set; }
        public bool August { get; set; }
        public bool September { get; set; }
        public bool October { get; set; }
        public bool November { get; set; }
        public bool December { get; set; }
    }
}
