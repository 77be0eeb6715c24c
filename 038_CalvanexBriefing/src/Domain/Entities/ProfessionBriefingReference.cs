namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// For quest queries only. NOT ENTITY !!!
    /// </summary>
    public class ProfessionBriefingReference
    {
        public int ProfessionId { get; set; }
        public int BriefingId { get; set; }
        public int Period { get; set; }
        public bool IsPrimary { get; set; }
    }
}
